#:project ../src/Game.csproj
#:property PublishAot=false
#:property NoWarn=NU1603
// Builds the bundle `data` from its readable sources beside it: run `dotnet run Assets/MakeData.cs`
// from the repository root. GameConfig.json -> GameConfig.bytes (zlib-compressed protobuf
// GameConfigAll), Lang.plist -> Lang.bytes (zlib-compressed plist).
using System.IO;
using System.IO.Compression;
using System.Text.Json;
using System.Text.Json.Serialization;

var dir = "Assets/StreamingAssets/Android/data";
var options = new JsonSerializerOptions { PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate };
var config = JsonSerializer.Deserialize<renrivel.GameConfigAll>(File.ReadAllText(Path.Combine(dir, "GameConfig.json")), options);
var proto = new MemoryStream();
ProtoBuf.Serializer.Serialize(proto, config);
Zip(proto.ToArray(), "GameConfig.bytes");
Zip(File.ReadAllBytes(Path.Combine(dir, "Lang.plist")), "Lang.bytes");

void Zip(byte[] data, string name)
{
    using var file = File.Create(Path.Combine(dir, name));
    using var zlib = new ZLibStream(file, CompressionLevel.Optimal);
    zlib.Write(data);
    System.Console.WriteLine(name + ": " + data.Length + " bytes");
}
