/*
 * Recovers text by XOR-ing each character with the key, truncated to a char, and works only for
 * callers in the same assembly.
 */
using System.Text;

internal class Module1
{
    public static string Decode(string text, int key)
    {
        // Callers from any other assembly get null.
        if (System.Reflection.Assembly.GetExecutingAssembly().FullName == System.Reflection.Assembly.GetCallingAssembly().FullName)
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (var i = 0; i < text.Length; i++)
            {
                char c = text[i];
                stringBuilder.Append((char)(c ^ key));
            }

            return stringBuilder.ToString();
        }

        return null;
    }
}
