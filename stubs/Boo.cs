// Stand-in for Boo's runtime (Boo.Lang.Runtime), which the scripts call to join two strings.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, string right) => left + right;
	}
}
