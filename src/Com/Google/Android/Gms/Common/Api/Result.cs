/*
 * Declares the base result interface that ResultCallback constrains its type to and that the stats
 * result extends; its single getStatus call is how a caller learns whether the operation succeeded
 * before reading any loaded data.
 */
namespace Com.Google.Android.Gms.Common.Api
{

    /// <summary>A Result is the container for Status and Entit{y,ies} returned by an API method. </summary>
    /// <remarks>
    /// <para>A Result is the container for Status and Entit{y,ies} returned by an API method. All methods yield a Result, although only Methods involved in loading data from the server {e.g. loadGames()} yield a Result with an inflated Entit{y,ies} for the loaded data. </para>
    /// <para>For any Result, getStatus() can be used to check whether or not the call yielding the Result succeeded or failed and if it failed, why.</para>
    /// </remarks>
    public interface Result
    {
        Status getStatus();
    }
}
