using Resources;

namespace TormeVan.Controls.Wizards
{
	/// <summary>
	/// Class represents one navigation button, should be filled before set to <see cref="NavigationButtonsSection"/> class. No logic inside nav. button
	/// </summary>
	public class NavigationButton
	{
		/// <summary>
		/// Default text. Can be set in a constructor of <see cref="NavigationButton"/>
		/// </summary>
		private string _defaultText;

		/// <summary>
		/// Holding the text of the navigation Button
		/// </summary>
		private string _text;

		/// <summary>
		/// Initializes a new instance of the <see cref="NavigationButton"/> 
		/// </summary>
		public NavigationButton(string defaultText)
		{
			_defaultText = defaultText;
		}

		/// <summary>
		/// Text of the Navigation Button. If empty, returns default text that was set in contructor of <see cref="NavigationButton"/>
		/// </summary>
		public string Text
		{
			get
			{
				if (string.IsNullOrEmpty(_text))
				{
					_text = _defaultText;
				}

				return _text;
			}

			set
			{
				_text = value;
			}
		}
	}
}
