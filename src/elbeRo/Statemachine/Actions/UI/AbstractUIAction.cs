/*
 * Empty base that groups UI actions under SerializedAction and IStatemachineAction.
 */
namespace elbeRo.Statemachine.Actions.UI
{
    public abstract class AbstractUIAction : SerializedAction, IStatemachineAction
    {}
}
