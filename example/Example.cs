#:project ../src/BeltSpeedPlugin.csproj
#:property PublishAot=false
// As BepInEx and Unity: start the plugin; as the game: read a prefab.
using System.Reflection;

typeof(PluginTest.BeltSpeedPlugin).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(new PluginTest.BeltSpeedPlugin(), null);
var prefab = new PrefabDesc();
prefab.ReadPrefab();
Console.WriteLine($"belt {prefab.beltSpeed}, sorter {prefab.inserterSTT}, assembler {prefab.assemblerSpeed}, lab assemble {prefab.labAssembleSpeed}, lab research {prefab.labResearchSpeed}");
