using UnityEngine;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Values 1 to 6 are fixed by the switch in GetPackageID.
/// </summary>
public enum MTXBundles { doubleGoldID = 1, smallGemsID = 2, mediumGemsID = 3, largeGemsID = 4, hugeGemsID = 5, newPlayerID = 6 }

/// <summary>
/// Handles Google Play billing through Prime31's GoogleIAB. On an Amazon build every store branch
/// is empty, so prices come back empty and no purchase is sent.
/// </summary>
public class InApp : GameClass {

	/// <summary>
	/// The purchasing flag starts true in Start and is cleared only by an inventory success or a
	/// purchase callback; a failed inventory query sets it back to true.
	/// </summary>
	public bool restoring;
	public bool purchasing;

	//These are the special deals
	public const string doubleGoldID = "com.dravatro.idlearmies.goldendevil"; //doubles the player's gold
	public const string newPlayerID = "com.dravatro.idlearmies.starterdeal"; //unlocks the new player deal
	public const string smallGemsID = "com.dravatro.idlearmies.smallgems"; //rewards 200 gems
	public const string mediumGemsID = "com.dravatro.idlearmies.mediumgems"; //rewards 500 gems
	public const string largeGemsID = "com.dravatro.idlearmies.largegems"; //rewards 1200 gems
	public const string hugeGemsID = "com.dravatro.idlearmies.hugegems"; //rewards 2500 gems

	private bool storeOpen = false; //Determines whether or not the store has been loaded yet
	
	List<GoogleSkuInfo> _skus; //An itemization of all of the SKUs (Prices)
	List<GooglePurchase> _products; //An itemization of all of the products

	string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	string doubleGoldPrice = string.Empty;
	string smallGemsPrice = string.Empty;
	string mediumGemsPrice = string.Empty;
	string largeGemsPrice = string.Empty;
	string hugeGemsPrice = string.Empty;
	string newPlayerPrice = string.Empty;

	void Start () {
		if(IsAmazonBuild()){ //If this is an Amazon build, we don't want to use this

		} else {
			purchasing = true;
			// Billing answers through the handlers added in OnEnable; Unity runs OnEnable before
			// Start, so they are in place before init.
			GoogleIAB.init(key);
		}
	}
	
	//Returns the price of the M.T.X. bundle selected
	public string GetPackagePrice (MTXBundles mtxBundle) { 
		string packageID = GetPackageID((int)mtxBundle);
		
		//If this is an Amazon build
		if(IsAmazonBuild()){ 
			if(IsStoreOpen()){
				
			}
		} else { //If we're on Google Play
			if(IsStoreOpen()){
				// _skus stays null until the first inventory success, which sets storeOpen in the
				// same handler.
				for(int i=0;i<_skus.Count;i++){ //look for the package price by ID
					if(_skus[i].productId == packageID){
						return _skus[i].price;
					}
				}
			}
		}
		
		// Also returned before inventory loads, on Amazon, or for an ID that Google did not
		// return.
		return string.Empty; //return an empty string if it couldn't be found
	}

	//Retrieves the M.T.X. item's ID based on it's numeric position in the enum
	public string GetPackageID(int mtxBundle) {
		string packageID = string.Empty;
		
		switch(mtxBundle){ //select the ID based on the numeral sent
		case 6: packageID = newPlayerID; break;
		case 1: packageID = doubleGoldID; break;
		case 2: packageID = smallGemsID; break;
		case 4: packageID = largeGemsID; break;
		case 5: packageID = hugeGemsID; break;
		case 3: packageID = mediumGemsID; break;
		}
		
		return packageID; //return the ID
	}
	
	//Determine if the game store is open and ready to be loaded
	public bool IsStoreOpen () { 
		return storeOpen;
	}

	//Actual purchase of the M.T.X. item
	public void PurchasePackage(int mtxBundle) { 
		// Logging and the first UI refresh run even when the store is not ready and nothing is
		// bought.
		GetFlurryManager().LogPurchaseStarted(mtxBundle);
		purchasing = true;
		GetUIManager().UpdatePanels();

		//If this is an Amazon build
		if(IsAmazonBuild()){ 
		} else {
		
			if(IsStoreOpen() && _skus != null && _skus.Count > 0){ //Store has been fully loaded
				purchasing = true;
				GetUIManager().UpdatePanels();
				GoogleIAB.purchaseProduct(GetPackageID(mtxBundle));
			}
		}
	}

	void OnEnable() {
		// Listen to all store events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	void OnDisable() {
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	// Billing is supported. Request the details of our items
	private void billingSupportedEvent() {
		// Must list every product handled below, or its price and purchase state are not returned.
		string[] productIdentifiers = new string[] {
			doubleGoldID,smallGemsID,mediumGemsID,largeGemsID,hugeGemsID,newPlayerID};
		
		GoogleIAB.queryInventory( productIdentifiers ); //Ask Google about the prices and details of our items
	}
	
	// Something is wrong with the store. It can't be loaded
	private void billingNotSupportedEvent(string error) {
		storeOpen = false;

		GetUIManager().UpdatePanels();
	}
	
	// Store has loaded and can be used. Pull our item details
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		storeOpen = true; //store is loaded and can be used
		purchasing = false;

		GetUIManager().UpdatePanels(); //update the player interface
		
		_products = purchases;
		_skus = skus;
		
		// Runs on every inventory load. Double gold and the new player deal are reapplied each
		// time, and gem packs still marked purchased were never consumed, so they are consumed now
		// to grant the gems.
		if(_products.Count > 0){ //iterate through every item we have at the start
			for(int i=0;i<_products.Count;i++){
				
				if(_products[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased){ //If the player purchased it already
					if(_products[i].productId == doubleGoldID){ //If it was double gold
						GetGameManager().DoubleGold();
							
					} else if(_products[i].productId == newPlayerID){ //If it was the new player discount
						GetGameManager().UnlockNewPlayerDeal();	
						
					} else if(_products[i].productId == smallGemsID || _products[i].productId == largeGemsID || _products[i].productId == hugeGemsID || _products[i].productId == mediumGemsID){ //If it's a gem packaged
						GoogleIAB.consumeProduct( _products[i].productId ); //Consume it so the gems are given
					}
				}
			}	
		}

		GetUIManager().UpdatePanels(); //update the player interface
	}
	
	// Something is wrong with the store. It can't be used
	private void queryInventoryFailedEvent( string error ){
		storeOpen = false;
		purchasing = true;
		GetUIManager().UpdatePanels();
	}
	
	// Purchase function
	private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ) {
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}

	// Purchase succeeded
	private void purchaseSucceededEvent( GooglePurchase purchase ){ //Determine what kind of M.T.X. item was bought
		// 99 is logged when the product ID matches none of the six.
		int packageNumber = 99;

		// Double gold and the new player deal are never consumed, so they stay owned and come back
		// at each inventory load.
		if(purchase.productId == doubleGoldID){ //bought double gold item (Gives double gold)
			GetGameManager().DoubleGold();	
			packageNumber = 1;
		}

		if(purchase.productId == newPlayerID){ // bought a new player pack
			GetGameManager().UnlockNewPlayerDeal();	
			packageNumber = 6;
		}

		// Gems are not granted here but in consumePurchaseSucceededEvent, so a failed consume
		// grants nothing until a later inventory load consumes it.
		if(purchase.productId == smallGemsID){ //Gives 200 gems
			GoogleIAB.consumeProduct( smallGemsID );
			packageNumber = 2;
		}

		if(purchase.productId == largeGemsID){ //Gives 1200 gems
			GoogleIAB.consumeProduct( largeGemsID );
			packageNumber = 4;
		}

		if(purchase.productId == hugeGemsID){ //Gives 2500 gems
			GoogleIAB.consumeProduct( hugeGemsID );	
			packageNumber = 5;
		}

		if(purchase.productId == mediumGemsID){ //Gives 500 gems
			GoogleIAB.consumeProduct( mediumGemsID );	
			packageNumber = 3;
		}

		GetFlurryManager().LogPurchaseComplete(packageNumber);

		purchasing = false;
		
		GetUIManager().UpdatePanels();
	}
 
	// Problem with a purchase
	private void purchaseFailedEvent( string error, int response )
	{
		GetFlurryManager().LogPurchaseFailed(error);
		purchasing = false;

		GetUIManager().UpdatePanels();
	}
 
	// Gems have been consumed - give the player the thing that was bought from the store
	private void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		// These amounts must match the 200, 500, 1200 and 2500 gems named beside the product IDs.
		if(purchase.productId == smallGemsID){
			GetGameManager().AddGems(200);
		}
		
		if(purchase.productId == mediumGemsID){
			GetGameManager().AddGems(500);
		}
		
		if(purchase.productId == largeGemsID){
			GetGameManager().AddGems(1200);	
		}
		
		if(purchase.productId == hugeGemsID){
			GetGameManager().AddGems(2500);	
		}

		GetUIManager().UpdatePanels();
	}
	 
	// There was a problem trying to give the player the gems bought - log it
	private void consumePurchaseFailedEvent( string error )
	{
		// The purchase stays unconsumed, so the next inventory load finds it and consumes it
		// again.
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
}
