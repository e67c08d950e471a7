/*
 * Tracks the one modal view being shown so Close can dismiss it from elsewhere; ShowView blocks
 * until the dialog closes.
 */
using System;
using Plugin.App.Wpf.Views;

namespace Plugin.App.Wpf
{
    public class ViewSession
    {
        private IView view;

        public void ShowView(Func<IView> createView)
        {
            view = createView();
            view.ShowDialog();
            view = null;
        }

        public void Close()
        {
            view?.Close();
            view = null;
        }
    }
}
