// Stand-ins for BepInEx, Unity's MonoBehaviour, the game's PrefabDesc and HarmonyX's CreateAndPatchAll.
using System.Globalization;
using System.Numerics;
using System.Reflection;
using System.Runtime.CompilerServices;
using HarmonyLib;

namespace UnityEngine { public class MonoBehaviour { } }

public class PrefabDesc
{
    public int inserterSTT, assemblerSpeed, beltSpeed;
    public float labAssembleSpeed, labResearchSpeed;

    /// <summary>
    /// Empty here, unlike the game's method, which reads the prefab, so these fields stay zero
    /// unless a patch sets them.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReadPrefab() { }
}

public static class HarmonyExtensions
{
    extension(Harmony)
    {
        public static Harmony CreateAndPatchAll(Type type, string harmonyInstanceId)
        {
            var harmony = new Harmony(harmonyInstanceId ?? Guid.NewGuid().ToString());
            harmony.CreateClassProcessor(type).Patch();
            return harmony;
        }
    }
}

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public readonly string GUID;
        public BepInPlugin(string guid, string name, string version) => GUID = guid;
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected Configuration.ConfigFile Config { get; }

        protected BaseUnityPlugin() => Config = new($"BepInEx/config/{GetType().GetCustomAttribute<BepInPlugin>().GUID}.cfg");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile(string path)
    {
        private readonly string[] lines = File.Exists(path) ? File.ReadAllLines(path) : [];
        private readonly List<(string Section, string Line)> bound = [];

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription) where T : INumber<T>
        {
            var (value, current) = (defaultValue, "");
            foreach (var line in lines)
                if (line.Trim() is ['[', .. var name, ']']) current = name;
                else if (current == section && line.Split('=', 2) is [var k, var v] && k.Trim() == key) value = T.Parse(v, CultureInfo.InvariantCulture);
            var range = (AcceptableValueRange<T>)configDescription.AcceptableValues;
            value = T.Clamp(value, range.MinValue, range.MaxValue);
            bound.Add((section, string.Create(CultureInfo.InvariantCulture, $"{key} = {value}")));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, bound.GroupBy(b => b.Section).SelectMany(g => g.Select(b => b.Line).Prepend($"[{g.Key}]")));
            return new(value);
        }
    }

    public record ConfigEntry<T>(T Value);

    public record ConfigDescription(string Description, object AcceptableValues, params object[] Tags);

    public record AcceptableValueRange<T>(T MinValue, T MaxValue);
}
