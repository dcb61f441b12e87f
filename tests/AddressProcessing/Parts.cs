using System.Linq;

namespace VALREREL.ZenneLor.Tests.AddressProcessing
{
    /// <summary>
    /// Address parts as compared in the parsing tests: a part the parser left unset, null or
    /// empty, reads as "".
    /// </summary>
    internal static class Parts
    {
        public static string[] Of(params string[] values)
        {
            return values.Select(v => v ?? "").ToArray();
        }
    }
}
