/*
 * Settings asset holding one flag, loaded through IKD_StaticUtility.
 */
using UnityEngine;

namespace NorreNex.IKDriver
{
    public class IKD_UtilitySettings : ScriptableObject
    {
        public bool useMobileController;
    }
}
