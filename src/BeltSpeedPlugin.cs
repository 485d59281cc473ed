/*
 * Reads five speed settings from the BepInEx config, then patches PrefabDesc.ReadPrefab so that
 * each prefab read afterwards has those values written into its inserter, lab, assembler and belt
 * speed fields. The entries must be bound before patching, because the postfix reads their Value.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace PluginTest
{
    [BepInPlugin("cn.drabetor", "传送带分拣器速度MOD", "1.0.0")]
    public class BeltSpeedPlugin : BaseUnityPlugin
    {
        private void Start()
        {
            // Bind returns the saved value if there is one, else the default 3; the range limits
            // it to 0–20.
            BeltSpeedPlugin.传送带速度 = base.Config.Bind<int>("DrabetorConfig", "传送带速度（建议不要超过10）", 3, new ConfigDescription("传送带速度", new AcceptableValueRange<int>(0, 20), new object[0]));
            BeltSpeedPlugin.所有设备的生产速度 = base.Config.Bind<int>("DrabetorConfig", "所有设备的生产速度", 3, new ConfigDescription("所有设备的生产速度", new AcceptableValueRange<int>(0, 10), new object[0]));
            BeltSpeedPlugin.分拣器速度 = base.Config.Bind<int>("DrabetorConfig", "分拣器速度", 3, new ConfigDescription("分拣器速度", new AcceptableValueRange<int>(0, 1000), new object[0]));
            BeltSpeedPlugin.矩阵合成速度 = base.Config.Bind<float>("DrabetorConfig", "矩阵合成速度", 1f, new ConfigDescription("矩阵合成速度", new AcceptableValueRange<float>(1f, 100000f), new object[0]));
            BeltSpeedPlugin.矩阵研究速度 = base.Config.Bind<float>("DrabetorConfig", "矩阵研究速度", 1f, new ConfigDescription("矩阵研究速度", new AcceptableValueRange<float>(1f, 100000f), new object[0]));
            // Patches every Harmony-attributed method in this class, which here is only Postfix.
            Harmony.CreateAndPatchAll(typeof(BeltSpeedPlugin), null);
        }
        
        [HarmonyPostfix]
        [HarmonyPatch(typeof(PrefabDesc), "ReadPrefab")]
        private static void Postfix(PrefabDesc __instance)
        {
            // Runs after each ReadPrefab call and overwrites these fields on every prefab.
            __instance.inserterSTT = BeltSpeedPlugin.分拣器速度.Value;
            __instance.labAssembleSpeed = BeltSpeedPlugin.矩阵合成速度.Value;
            __instance.labResearchSpeed = BeltSpeedPlugin.矩阵研究速度.Value;
            // Scaled by 10000, so a setting of 3 stores 30000.
            __instance.assemblerSpeed = 10000 * BeltSpeedPlugin.所有设备的生产速度.Value;
            __instance.beltSpeed = BeltSpeedPlugin.传送带速度.Value;
        }
        
        /// <summary>
        /// Static, because the static Postfix reads them.
        /// </summary>
        private static ConfigEntry<int> 传送带速度;
        
        private static ConfigEntry<int> 所有设备的生产速度;
        
        private static ConfigEntry<int> 分拣器速度;
        
        private static ConfigEntry<float> 矩阵合成速度;
        
        private static ConfigEntry<float> 矩阵研究速度;
    }
}
