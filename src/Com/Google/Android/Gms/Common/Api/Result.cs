/*
 * Google Play services result contracts: a result exposes its Status, and a callback receives a
 * typed result.
 */
namespace Com.Google.Android.Gms.Common.Api {
public interface Result {
    Status getStatus();
}
public interface ResultCallback<R> where R : Result {
    void onResult(R result);
}
}
