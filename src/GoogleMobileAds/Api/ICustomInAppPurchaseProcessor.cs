/*
 * Contracts for in-app purchase handling. A custom processor receives a purchase and records how
 * it was resolved. A default processor checks SKUs, finishes completed purchases and exposes an
 * Android public key.
 */
namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The outcomes that a custom processor reports through RecordResolution.
	/// </summary>
	public enum PurchaseResolutionType {
        Failure,
        Success,
        Cancelled,
        InvalidProduct
	}

    // Stub, internal-use only.
    public interface IInAppPurchaseResult {
        string ProductId {
            get;
        }

        void FinishPurchase();
    }
    
    // Stub, internal-use only.
	public interface ICustomInAppPurchase
    {
        string ProductId { get; }
        void RecordResolution(PurchaseResolutionType resolution);
    }

    public interface ICustomInAppPurchaseProcessor
    {
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    public interface IDefaultInAppPurchaseProcessor
    {
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
        string AndroidPublicKey { get; }
    }
}
