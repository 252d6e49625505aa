/*
 * Carries a script's outcome: a success flag, the returned value and any error message.
 */
namespace Lantedor.Platform.WebBrowser.Javascript
{
    public class JavascriptResult
    {
        public bool Success { get; set; }

        public object Result { get; set; }

        public string Message { get; set; }
    }
}
