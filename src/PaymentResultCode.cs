/*
 * Holds purchase result codes as integers, plus string forms for charge success and failure.
 */
using UnityEngine;

public class PaymentResultCode {
    public const int PAYMENT_SUCCESS = 1;
    public const int PAYMENT_FAILED = 2;
    public const int PAYMENT_NORESULT = -1;

    public const string CHARGE_SUCCESS = "1";
    public const string CHARGE_FAILED = "2";
}
