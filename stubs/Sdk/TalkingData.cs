// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAAccount, TDGAItem, TDGAVirtualCurrency):
// each call is logged and nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataGA {
	public static void OnStart(string appId, string channelId) { Debug.Log("TalkingDataGA.OnStart " + appId + " " + channelId); }
	public static void OnEvent(string actionId, Dictionary<string, object> parameters) { Debug.Log("TalkingDataGA.OnEvent " + actionId); }
}

public class TDGAAccount {
	public static TDGAAccount SetAccount(string accountId) {
		Debug.Log("TDGAAccount.SetAccount " + accountId);
		return new TDGAAccount();
	}
	public void SetLevel(int level) { Debug.Log("TDGAAccount.SetLevel " + level); }
	public void SetAccountName(string name) { Debug.Log("TDGAAccount.SetAccountName " + name); }
	public void SetGender(Gender gender) { Debug.Log("TDGAAccount.SetGender " + gender); }
	public void SetAge(int age) { Debug.Log("TDGAAccount.SetAge " + age); }
	public void SetGameServer(string server) { Debug.Log("TDGAAccount.SetGameServer " + server); }
	public void SetAccountType(AccountType type) { Debug.Log("TDGAAccount.SetAccountType " + type); }
}

public static class TDGAItem {
	public static void OnPurchase(string item, int number, double price) { Debug.Log("TDGAItem.OnPurchase " + item + " " + number + " " + price); }
}

public static class TDGAVirtualCurrency {
	public static void OnChargeRequest(string orderId, string iapId, double amount, string currency, double virtualAmount, string paymentType) {
		Debug.Log("TDGAVirtualCurrency.OnChargeRequest " + orderId + " " + iapId + " " + amount + " " + currency);
	}
	public static void OnChargeSuccess(string orderId) { Debug.Log("TDGAVirtualCurrency.OnChargeSuccess " + orderId); }
}
