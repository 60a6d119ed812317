// Stand-in for the iOS store plugin's product class: only the member that the scripts use.
public class StoreKitProduct
{
    public string productIdentifier;
}
