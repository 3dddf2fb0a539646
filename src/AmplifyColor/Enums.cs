/*
 * Defines rendering quality levels and tonemapping modes, with documentation warnings suppressed
 * around them.
 */
#pragma warning disable 1591

namespace AmplifyColor
{
	public enum Quality
	{
		Mobile = 0,
		Standard = 1,
	}

	public enum Tonemapping
	{
		Disabled = 0,
        Photographic = 1,
        FilmicHable = 2,
        FilmicACES = 3
	}
}
#pragma warning restore 1591
