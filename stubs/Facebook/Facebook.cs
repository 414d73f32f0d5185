// Stand-in for the Facebook SDK: only the namespace Facebook.Unity that the game names.
namespace Facebook.Unity
{
	internal static class Placeholder { }
}
