/*
 * Keeps one theme per Id and hands out theme panels by Id. When two themes share an Id, the one
 * with the higher Priority wins, and on a tie the first registered stays.
 */
using System.Collections.Generic;

using VideoOS.Administrator.PluginInterfaces;
using System.Windows.Forms;

namespace VideoOS.Administrator.Framework.Theme
{
	public class ThemeManager:IThemeServer10
	{
		private Dictionary<string, ITheme10> Themes = new Dictionary<string, ITheme10>();

		public void RegisterTheme(ITheme10 theme)
		{
			if (Themes.ContainsKey(theme.Id))
			{
				if (Themes[theme.Id].Priority < theme.Priority)
					Themes[theme.Id] = theme;
			}
			else
			{
				Themes.Add(theme.Id, theme);
			}
		}

		/// <summary>
		/// Lookups here and in the panel getters throw KeyNotFoundException for an unregistered id.
		/// </summary>
		public ITheme10 this[string id]
		{
			get
			{
				return Themes[id];
			}
		}

        public IEnumerable<ITheme10> AllThemes
        {
            get { return Themes.Values; }

        }

        public Control GetHorizontalPanel(string themeId)
        {
            return Themes[themeId].GetLayoutedHeader();
        }

        public Control GetVerticalPanel(string themeId)
        {
            return Themes[themeId].GetLayoutedSideBar();
        }
    }
}
