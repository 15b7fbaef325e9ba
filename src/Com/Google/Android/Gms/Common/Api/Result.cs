namespace Com.Google.Android.Gms.Common.Api
{
    using Com.Google.Android.Gms.Common.Api;

    /// <summary>
    /// Any result passed to ResultCallback must expose a status.
    /// </summary>
    public interface Result
    {
        Com.Google.Android.Gms.Common.Api.Status getStatus();
    }

    /// <summary>
    /// The constraint limits callbacks to Result types.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        void onResult(R arg_Result_1);
    }
}
