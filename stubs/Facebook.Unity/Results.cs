// Stand-in for the Facebook SDK for Unity's result types (IResult, IShareResult) handed to callbacks.
namespace Facebook.Unity
{
    /// <summary>The result of an SDK request.</summary>
    public interface IResult
    {
    }

    /// <summary>The result of a share.</summary>
    public interface IShareResult : IResult
    {
    }

    /// <summary>The stand-in's share result: the share went through.</summary>
    internal sealed class ShareResult : IShareResult
    {
        public override string ToString()
        {
            return "ShareResult (stand-in): shared";
        }
    }
}
