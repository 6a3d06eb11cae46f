using UnityEngine;

/// <summary>
/// Sends events and screen views to the assigned GoogleAnalyticsV3 component and echoes each one to
/// the console. The field must be set; every method uses it without a null check.
/// </summary>
public class Lev5GAScript : MonoBehaviour {
	
	public GoogleAnalyticsV3 googleAnalytics;
	
	/// <summary>
	/// GA_s the add event.
	/// </summary>
	/// <param name="Category">Category.</param>
	/// <param name="Action">Action.</param>
    public void GA_AddEvent(string Category, string Action)
    {


        Debug.Log("GA:" + Category + "-" + Action);

        EventHitBuilder eventHitBuilder = new EventHitBuilder();
        eventHitBuilder.SetEventCategory(Category);
        eventHitBuilder.SetEventAction(Action);

        googleAnalytics.LogEvent(eventHitBuilder);
    }
	
	
	/// <summary>
	/// GA_s the add event.
	/// </summary>
	/// <param name="Category">Category.</param>
	/// <param name="Action">Action.</param>
	/// <param name="Value">Value.</param>
	public void GA_AddEvent(string Category, string Action, int Value)
    {
        Debug.Log("GA:" + Category + "-" + Action+"-"+Value);

        EventHitBuilder eventHitBuilder = new EventHitBuilder();
        eventHitBuilder.SetEventCategory(Category);
        eventHitBuilder.SetEventAction(Action);
        // This overload also attaches an integer value to the event.
        eventHitBuilder.SetEventValue(Value);

        googleAnalytics.LogEvent(eventHitBuilder);
    }
	
	
    /// <summary>
    /// GA_s the log screen.
    /// </summary>
    /// <param name="ScreenName">Screen name.</param>
    public void GA_LogScreen(string ScreenName)
    {
        Debug.Log("GA: Screen: " + ScreenName);

        googleAnalytics.LogScreen(ScreenName);
    }
	
}
