// Stand-in for the mobile plug-ins' shared result types (SA.CrossPlatform), written for this project
// from the game's calls; not the plug-in's code.
namespace SA.CrossPlatform
{
    public class SA_Error
    {
        public SA_Error(int code, string message) { Code = code; Message = message; }
        public int Code { get; }
        public string Message { get; }
        public string FullMessage { get { return Code + "::" + Message; } }
    }

    public class SA_Result
    {
        public SA_Result(SA_Error error = null) { Error = error; }
        public SA_Error Error { get; }
        public bool IsSucceeded { get { return Error == null; } }
    }
}
