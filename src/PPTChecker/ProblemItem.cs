/*
 * View model for one row of the problem list. Problem and the website flag are fixed at
 * construction, while Suggestion and SuggestionColor raise PropertyChanged when set, so bound text
 * and color update as a repair moves on. The setters notify even when the value is unchanged.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace PPTChecker
{
    /// <summary>
    /// 问题列表中的一项，修复过程中建议文字和颜色会变化
    /// </summary>
    public class ProblemItem : INotifyPropertyChanged
    {
        private string _suggestion;
        /// <summary>
        /// The initial brush, RGB 227, 88, 55, applies until a caller assigns another.
        /// </summary>
        private Brush _suggestionColor = new SolidColorBrush(Color.FromRgb(227, 88, 55));

        public ProblemItem(string problem, string suggestion, bool isNeedShowVelsatecWebsite)
        {
            Problem = problem;
            // Assigned to the field, so construction raises no PropertyChanged.
            _suggestion = suggestion;
            IsNeedShowVelsatecWebsite = isNeedShowVelsatecWebsite;
        }

        public string Problem { get; }

        public bool IsNeedShowVelsatecWebsite { get; }

        public string Suggestion
        {
            get => _suggestion;
            set
            {
                _suggestion = value;
                OnPropertyChanged(nameof(Suggestion));
            }
        }

        public Brush SuggestionColor
        {
            get => _suggestionColor;
            set
            {
                _suggestionColor = value;
                OnPropertyChanged(nameof(SuggestionColor));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
