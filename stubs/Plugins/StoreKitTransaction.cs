// Stand-in for the StoreKit billing plugin's transaction, the type the store window's list holds.
public class StoreKitTransaction {
}
