/*
 * Wraps a static Java payment class behind a lazily created singleton. initPaymentSDK builds the
 * AndroidJavaClass and passes the current Unity activity to its onCreate. Every other method calls
 * statics on that same class, so all of them need init to have run first. Methods that need the
 * activity fetch it again from UnityPlayer on each call and dispose both Java handles through
 * using blocks.
 */
using UnityEngine;

public class PaymentSDK {
    private AndroidJavaClass mJavaClass;
    /// <summary>
    /// Makes initPaymentSDK run its body only once; later calls only log and return.
    /// </summary>
    private bool isCreated;

    #region Singleton
    private PaymentSDK() { }
    private static PaymentSDK mInstance = null;
    public static PaymentSDK getInstance {
        get {
            // Created on first access and then reused, because the instance is held in a static
            // field.
            if (mInstance == null) {
                mInstance = new PaymentSDK();
            }
            return mInstance;
        }
    }
    #endregion

    public void initPaymentSDK() {
        if (isCreated) {
            Debug.Log("already created");
            return;
        }
        isCreated = true;
        mJavaClass = new AndroidJavaClass("com.joymeng.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                mJavaClass.CallStatic("onCreate", jo);
            }
        }
    }

    public void doCharge(int chargeIndex) {
        mJavaClass.CallStatic("doCharge", chargeIndex);
    }

    public int getResult(int chargeIndex) {
        int result = mJavaClass.CallStatic<int>("getResult", chargeIndex);
        return result;
    }

    public void exitGame() {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                mJavaClass.CallStatic("exitGame",jo);
            }
        }
    }

    public bool haveMoreGame() {
        return mJavaClass.CallStatic<bool>("haveMoreGame");
       
    }

    public void pause() {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                mJavaClass.CallStatic("pause",jo);  
            }
        }
    }

    public void startMoreGame() {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                mJavaClass.CallStatic("startMoreGame", jo);
            }
        }
    }

    public bool isMusic() {
        // The Java method is named isMusicon, so the C# name does not match it.
        return mJavaClass.CallStatic<bool>("isMusicon");
    }

    public  void setHandleName(string name) {
        mJavaClass.CallStatic("setHandleName", name);
    }

    public void startShare(string title,string content , string imgPath) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                // The Java startShare takes five arguments: the activity, title, content, image
                // path and a final null.
                mJavaClass.CallStatic("startShare", jo, title, content, imgPath, null);
            }
        }
    }

}
