/*
 * A generic callback for asynchronous results; the constraint that R implements Result guarantees
 * onResult can call getStatus to check success before reading entity data.
 */
namespace Com.Google.Android.Gms.Common.Api
{

    /// <summary>A callback interface used to deliver asynchronous results.</summary>
    /// <remarks>
    /// <para>A callback interface used to deliver asynchronous results.</para>
    /// <para>Users must implement this callback to retrieve the Result of asynchronous operations. PendingResult.setResultCallback(ResultCallback)} can then be used to receive the result when it is available.</para>
    /// </remarks>
    public interface ResultCallback<R> where R : Result
    {
        void onResult(R arg_Result_1);
    }
}
