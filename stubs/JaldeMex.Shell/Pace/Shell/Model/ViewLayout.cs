// Stand-in for the maker's frameworks: state, position and size of each view of a task, by view id.
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public enum ItemState
    {
        Docked,
        Hidden,
        Restoring
    }

    [DataContract]
    public class ViewLayout
    {
        [DataMember]
        private Dictionary<string, ItemState> _states = new Dictionary<string, ItemState>();

        [DataMember]
        private Dictionary<string, Point> _positions = new Dictionary<string, Point>();

        [DataMember]
        private Dictionary<string, Size> _sizes = new Dictionary<string, Size>();

        public ItemState GetState(IUserView view)
        {
            ItemState state;
            return _states.TryGetValue(view.Id, out state) ? state : ItemState.Docked;
        }

        public Point GetPosition(IUserView view)
        {
            Point position;
            return _positions.TryGetValue(view.Id, out position) ? position : new Point();
        }

        public Size GetSize(IUserView view)
        {
            Size size;
            return _sizes.TryGetValue(view.Id, out size) ? size : Size.Empty;
        }

        public void SetState(IUserView view, ItemState state)
        {
            _states[view.Id] = state;
        }

        public void SetPosition(IUserView view, Point position)
        {
            _positions[view.Id] = position;
        }

        public void SetSize(IUserView view, Size size)
        {
            _sizes[view.Id] = size;
        }
    }
}
