// Stand-in for Prime31 StoreKit (iOS in-app purchase): StoreKitBinding, StoreKitManager (whose static
// events the native side fired through UnitySendMessage), StoreKitProduct and StoreKitTransaction.
// There is no App Store here: product requests are answered with the asked identifiers, and every
// purchase fails (purchaseFailedEvent) on the next frame, without charging or granting anything.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreKitProduct
{
	public string productIdentifier;
}

public class StoreKitTransaction
{
	public string productIdentifier;
	public string transactionIdentifier;
	public string base64EncodedTransactionReceipt;
	public int quantity;
}

public static class StoreKitBinding
{
	public static bool canMakePayments()
	{
		return true;
	}

	public static void requestProductData(string[] productIdentifiers)
	{
		Debug.Log("StoreKitBinding: requestProductData " + string.Join(",", productIdentifiers ?? new string[0]));
		List<StoreKitProduct> products = new List<StoreKitProduct>();
		if (productIdentifiers != null)
		{
			foreach (string id in productIdentifiers)
			{
				StoreKitProduct product = new StoreKitProduct();
				product.productIdentifier = id;
				products.Add(product);
			}
		}
		StoreKitManager.Post(() => StoreKitManager.FireProductListReceived(products));
	}

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		Debug.Log("StoreKitBinding: purchaseProduct " + productIdentifier + " x" + quantity + " (no App Store in the stand-in: it fails)");
		StoreKitManager.Post(() => StoreKitManager.FirePurchaseFailed("Cannot connect to iTunes Store"));
	}
}

public class StoreKitManager : MonoBehaviour
{
	public static event Action<List<StoreKitProduct>> productListReceivedEvent;
	public static event Action<string> productListRequestFailedEvent;
	public static event Action<StoreKitTransaction> purchaseSuccessfulEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseFailedEvent;

	private static readonly List<Action> s_Pending = new List<Action>();

	internal static void Post(Action answer)
	{
		s_Pending.Add(answer);
	}

	internal static void FireProductListReceived(List<StoreKitProduct> products)
	{
		if (productListReceivedEvent != null)
		{
			productListReceivedEvent(products);
		}
	}

	internal static void FirePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null)
		{
			purchaseFailedEvent(error);
		}
	}

	private void Update()
	{
		if (s_Pending.Count == 0)
		{
			return;
		}
		List<Action> answers = new List<Action>(s_Pending);
		s_Pending.Clear();
		foreach (Action answer in answers)
		{
			answer();
		}
	}
}
