/*
 * Holds a version-1 purchase payload that stores its payment type as the enum's name string. New
 * fills every field except Slot, which stays 0, and GetPaymentType turns the string back into the
 * enum.
 */
using System;
using UnityEngine;

[Serializable]
public class IAPPayload_V1
{
	public int Ver;
	public string PaymentType;
	public int PaymentRef;
	public string ProductCode;
	public int SaleItemRef;
	public int Slot;

	public static IAPPayload_V1 New(PayloadPaymentType paymentType, int paymentRefID, string productCode, int SaleItemRef)
	{
		IAPPayload_V1 payload = new IAPPayload_V1 ();
		payload.Ver = 1;
		payload.PaymentType = paymentType.ToString ();
		payload.PaymentRef = paymentRefID;
		payload.ProductCode = productCode;
		payload.SaleItemRef = SaleItemRef;
		return payload;
	}

	public PayloadPaymentType GetPaymentType()
	{
		// Matching is exact and case-sensitive; null, any other spelling, or any enum name not
		// listed here returns None.
		if (PaymentType == "Money") {
			return PayloadPaymentType.Money;
		}
		else if (PaymentType == "SpecialItemEvent") {
			return PayloadPaymentType.SpecialItemEvent;
		}
		else if (PaymentType == "ChanceShop") {
			return PayloadPaymentType.ChanceShop;
		}
		else if (PaymentType == "LevelChanceShop") {
			return PayloadPaymentType.LevelChanceShop;
		}
		else if (PaymentType == "GoalItemEvent") {
			return PayloadPaymentType.GoalItemEvent;
		}
		return PayloadPaymentType.None;
	}
}
