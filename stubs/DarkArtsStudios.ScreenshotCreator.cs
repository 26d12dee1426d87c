// Stand-in for the screenshot package that IngameGui names only in a using directive. An empty
// namespace leaves nothing in an assembly for another to import, so src/Assembly-CSharp.csproj
// compiles this file itself.
namespace DarkArtsStudios.ScreenshotCreator
{
}
