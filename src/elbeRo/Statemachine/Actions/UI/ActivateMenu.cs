/*
 * On state entry asks the MenuManager singleton to activate the menu named by menuName, through
 * ActivateMenu with MenuDeactivationType.Deactivate, or through ActivateMenuImmediately when
 * immediately is set.
 */
using UnityEngine;
using elbeRo.UI.Menu;

namespace elbeRo.Statemachine.Actions.UI
{
    [AddComponentMenu("UI/Activate Menu")]
    public sealed class ActivateMenu : AbstractMenuAction
    {
        [SerializeField]
        private bool immediately;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (!immediately) {
                MenuManager.Instance.ActivateMenu(menuName, null, MenuDeactivationType.Deactivate);
            } else {
                MenuManager.Instance.ActivateMenuImmediately(menuName, null);
            }
        }
    }
}
