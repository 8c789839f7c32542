// Stand-in for NGUI: a callback kept in lists such as UITweener.onFinished.
public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public void Execute()
    {
        if (mCallback != null) mCallback();
    }
}
