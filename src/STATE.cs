/// <summary>
/// Object states by their older names.
/// </summary>
public static class STATE
{
	public static class FieldDecoration
	{
		/// <summary>
		/// A field decoration facility starts waiting to be built.
		/// </summary>
		public const QuavaRix.FacilityState INIT = QuavaRix.FacilityState.Wait_For_Build;
	}
}
