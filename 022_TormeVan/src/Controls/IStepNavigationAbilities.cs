namespace TormeVan.Controls
{
    /// <summary>
    /// A wizard step that decides for itself whether it can be reached and whether the wizard may
    /// finish while it is active; WizardFX asks it when it builds the step navigation.
    /// </summary>
    public interface IStepNavigationAbilities
    {
        bool StepIsEnabled(TormeVan.Base.SelrifenBaseWizardStepPageControl activeStep);

        bool FinishIsEnabled();
    }
}
