/*
 * Offer store entries, numbered 0 to 2 in declaration order.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EOfferStoreDetails
    {
        TorritixSoftwareSupport,
        TorritixPrivacyProtection,
        TorritixPremiumService
    }
}
