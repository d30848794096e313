/*
 * Holds an operation's outcome as an error flag, a message and an optional object, which start as
 * success, empty text and null.
 */
namespace PublicLib
{
    public class ResultClass
    {
        public bool  isError;
        public string  ResultStr;
        public object ResultObject;
        public ResultClass()
        {
            this.isError = false;
            this.ResultStr = "";
            this.ResultObject = null;
        }
    }
}
