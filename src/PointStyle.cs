namespace Garvirel
{
	#region PointStyle (enum)

	/// <summary>
	/// Style to use for points
	/// </summary>
	public enum PointStyle
	{
		/// <summary>
		/// None is the first member, so it is the default value of a PointStyle field.
		/// </summary>
		None,
		Ray,
		Box,
		X,
		Star,
		Diamond,
		Circle,
		Arrow,
		XLabel,
		YLabel
	}

	#endregion
}
