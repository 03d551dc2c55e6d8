// Stand-in for the StoreKit billing plugin: there is no store, so a purchase never completes (unpaid).
public class StoreKitBinding {
	
	public static void purchaseProduct(string productIdentifier,int quantity){
	}
}
