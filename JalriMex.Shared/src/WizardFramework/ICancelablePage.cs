/*
 * Wizard pages implementing this expose a single OnCancel hook.
 */
namespace JalriMex.Shared.WizardFramework {
    public interface ICancelablePage {
        void OnCancel();
    }
}
