/*
 * Plugin lifecycle states; Disabled is 0, the default of unset values.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EPluginExecutionState
    {
        Disabled,
        Stopped,
        Starting,
        Running,
        Stopping,
        Active
    }
}
