namespace Axis2NPlugin
{
    /// <summary>
    /// The intercom's HTTP API functions; the HTTP manager sends each request to the path its name
    /// gives (nameof). The source gives the names only, so the values are in order of first use.
    /// </summary>
    public enum axis2n_http_api
    {
        call_dial,
        call_answer,
        call_hangup,
        output_control,
        switch_control,
        restart,
        audio_test,
        event_unsubscribe,
        image_snapshot,
        system_caps,
        camera_caps,
        call_status,
        system_info,
        system_status,
        event_subscribe,
        event_pull,
        phone_status,
        event_caps
    }
}
