// Stand-in for the payment kit's Java class that PaymentSDK names. No money is taken here: every
// charge answers unpaid, PAYMENT_FAILED (2) from getResult and "2,index,0" to handleResult on the
// handle object. The results are kept per charge index; -1 means no result yet.
using System.Collections.Generic;
using UnityEngine;

namespace com.joymeng.PaymentSdkV2
{
    public class PaymentJoy
    {
        public static readonly Dictionary<int, int> results = new Dictionary<int, int>();
        static string handle;

        public static void onCreate(object activity) { Debug.Log("payment: created"); }
        public static void setHandleName(string name) { handle = name; }

        public static void doCharge(int index)
        {
            results[index] = 2;
            Debug.Log("payment: charge " + index + " unpaid");
            GameObject target = GameObject.Find(handle);
            if (target) target.SendMessage("handleResult", "2," + index + ",0");
        }

        public static int getResult(int index)
        {
            int result;
            return results.TryGetValue(index, out result) ? result : -1;
        }

        public static bool isMusicon() { return true; }
        public static bool haveMoreGame() { return false; }
        public static void startMoreGame(object activity) { Debug.Log("payment: more games"); }
        public static void startShare(object activity, string title, string content, string imagePath, object extra)
        {
            Debug.Log("payment: share " + title);
        }
        public static void pause(object activity) { Debug.Log("payment: pause"); }
        public static void exitGame(object activity) { Application.Quit(); }
    }
}
