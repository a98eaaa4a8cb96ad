/*
 * Consumer is 0, so an unset ELob value reads as Consumer.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ELob
    {
        Consumer,
        Commercial
    }
}
