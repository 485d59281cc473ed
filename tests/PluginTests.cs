#:package xunit.v3@3.2.2
#:project ../src/BeltSpeedPlugin.csproj
#:property PublishAot=false
using System.Reflection;
using PluginTest;
using Xunit;

public class JobTests
{
    const string Config = "BepInEx/config/cn.drabetor.cfg";

    /// <summary>
    /// The config path is relative, so a fresh directory per test keeps another test's file from
    /// changing what is read.
    /// </summary>
    public JobTests() => Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);

    static (int, float, float, int, int) Start()
    {
        typeof(BeltSpeedPlugin).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(new BeltSpeedPlugin(), null);
        var prefab = new PrefabDesc();
        prefab.ReadPrefab();
        return (prefab.inserterSTT, prefab.labAssembleSpeed, prefab.labResearchSpeed, prefab.assemblerSpeed, prefab.beltSpeed);
    }

    [Fact]
    public void SpeedsOnEveryPrefab() => Assert.Equal((3, 1f, 1f, 30000, 3), Start());

    [Fact]
    public void SpeedsSetInTheConfigFile()
    {
        // In a comma-decimal culture, 2.5 round-trips only through invariant parsing and writing.
        System.Globalization.CultureInfo.CurrentCulture = new("de-DE");
        Start();
        var edited = File.ReadAllText(Config).Replace("） = 3", "） = 50").Replace("分拣器速度 = 3", "分拣器速度 = -4").Replace("生产速度 = 3", "生产速度 = 5").Replace("研究速度 = 1", "研究速度 = 2.5");
        File.WriteAllText(Config, edited);
        Assert.Equal((0, 1f, 2.5f, 50000, 20), Start());
        // The file is rewritten with clamped values, so 50 becomes 20 and -4 becomes 0.
        Assert.Equal(edited.Replace("50", "20").Replace("-4", "0"), File.ReadAllText(Config));
    }
}
