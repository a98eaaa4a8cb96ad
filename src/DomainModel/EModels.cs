/*
 * Model families with implicit ordinals; XPS is 0 and Precision is 8.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EModels
    {
        XPS,
        Inspiron,
        Alienware,
        G,
        Torritix,
        Latitude,
        Optiplex,
        Vostro,
        Precision
    }
}
