using Soomla.Store;

/// <summary>
/// The store's assets: the skip pack that GUI_Ingame's Skip button buys.
/// </summary>
public class SoomlaIntegration : IStoreAssets {

	public static PurchasableVirtualItem PACK1 = new PurchasableVirtualItem("skip_level_pack");
}
