namespace ShogunEras
{
	public partial class ShogunErasPlugin
	{
		public enum Toggle
		{
			On = 1,
			Off = 0
		}
	}
}
