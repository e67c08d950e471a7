/*
 * What ViewSession needs from a window: a modal show and a close.
 */
namespace Plugin.App.Wpf.Views
{
    public interface IView
    {
        bool? ShowDialog();
        void Close();
    }
}
