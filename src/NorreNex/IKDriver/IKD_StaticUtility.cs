/*
 * Lazily loads the IKD_UtilitySettings asset from Resources and caches it.
 */
using UnityEngine;

namespace NorreNex.IKDriver
{
    public static class IKD_StaticUtility
    {
        static IKD_UtilitySettings IKD_UtilitySettings;
        public static IKD_UtilitySettings m_IKD_UtilitySettings {
            // A failed or mistyped load leaves the field null, so later calls retry Load.
            get { if( IKD_UtilitySettings == null) { IKD_UtilitySettings = Resources.Load("IKD_UtilitySettings") as IKD_UtilitySettings; }
                return IKD_UtilitySettings;
            }
        }
    }
}
