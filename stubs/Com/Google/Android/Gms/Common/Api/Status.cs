// Stand-in for the Google Play services status type (not the SDK's code): empty, as only src's
// unused SDK interface Result names it.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
