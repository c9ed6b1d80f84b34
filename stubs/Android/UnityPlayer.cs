// Stand-in for Unity's Java player class that PaymentSDK reads the current activity from.
namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static object currentActivity = new object();
    }
}
