using System.Linq;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps
{
    /// <summary>
    /// Counts the counted creeps of one type in a session; the view (optional) shows the count
    /// against the next threshold.
    /// </summary>
    public class CreepCondition
    {
        private readonly CreepConditionTemplate _template;
        private readonly CreepConditionView _view;
        private int _count;

        public CreepCondition(CreepConditionTemplate template, CreepConditionView view)
        {
            _template = template;
            _view = view;
            updateView();
        }

        public void Passed()
        {
            _count++;
            updateView();
        }

        public int StarsCount()
        {
            return _template.Stars.Count(s => _count >= s);
        }

        private void updateView()
        {
            if (_view == null)
                return;
            var stars = StarsCount();
            _view.SetValue(_template.CreepType, _count, stars < _template.Stars.Count ? _template.Stars[stars] : (int?)null);
        }
    }
}
