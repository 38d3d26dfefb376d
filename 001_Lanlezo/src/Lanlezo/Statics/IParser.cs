/*
 * Declares how to parse one static entry from its key and JSON text.
 */
namespace Lanlezo.Statics
{
    public interface IParser
    {
        void ParseStatic(System.String key, System.String jsonString);
    }
}
