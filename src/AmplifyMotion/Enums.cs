/*
 * Defines object categories and quality levels, both numbered upward from zero.
 */
#pragma warning disable 1591

namespace AmplifyMotion
{
	public enum ObjectType
	{
		None = 0,
		Solid = 1,
		Skinned = 2,
		Cloth = 3
	}

	public enum Quality
	{
		Mobile = 0,
		Standard = 1,
		Standard_SM3 = 2,
		SoftEdge_SM3 = 3
	}
}
#pragma warning restore 1591
