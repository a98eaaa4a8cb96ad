/*
 * Consumer and Commercial are 0 and 1, as in ELob; ProManage is 2.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EProjectType
    {
        Consumer,
        Commercial,
        ProManage
    }
}
