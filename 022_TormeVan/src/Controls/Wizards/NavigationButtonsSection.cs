using System.Web.UI.WebControls;
using Resources;

namespace TormeVan.Controls.Wizards
{
	/// <summary>
	/// Helper class for configuring an arbitrary number of buttons in the WizardNavigation section
	/// </summary>
	public class NavigationButtonsSection
	{
		/// <summary>
		/// Holds the finish button object
		/// </summary>
		private NavigationButton _finishButton;

		/// <summary>
		/// This text will be displayed as confirm message when clicking finish button.
		/// </summary>
		private string _confirmMessage;

		/// <summary>
		/// Should button be visible
		/// </summary>
		private bool _visible;

		/// <summary>
		/// Initializes a new instance of the <see cref="NavigationButtonsSection"/> class 
		/// </summary>
		public NavigationButtonsSection()
		{
			// The finish text defaults to the resource text until set otherwise.
			_finishButton = new NavigationButton(Texts.Wizard_Button_Finish);
			// Empty means no confirm message, not null.
			_confirmMessage = string.Empty;
			_visible = true;
		}

		/// <summary>
		/// Gets the finish button so it can be modified
		/// </summary>
		public NavigationButton FinishButton
		{
			get
			{
				return _finishButton;
			}
		}

		/// <summary>
		/// Gets or sets the text to display as a confirm JS dialog upon clicking the finish button
		/// </summary>
		public string ConfirmMessage
		{
			get
			{
				return _confirmMessage;
			}

			set
			{
				_confirmMessage = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether is the button visible or not
		/// </summary>
		public bool Visible
		{
			get
			{
				return _visible;
			}

			set
			{
				_visible = value;
			}
		}
	}
}
