/*
 * Builds the child dialog in code: an optional photo, the balance, order and payment texts, and
 * three buttons. Each button runs its view-model action and then closes the window, so the outcome
 * is recorded before ShowDialog returns. Cancel runs nothing and leaves the model's default cancel
 * state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Plugin.App.Wpf.ViewModels;
using Resto.Front.Api.UI;

namespace Plugin.App.Wpf.Views
{
    public class ChildPopap : Window, IView
    {
        public ChildPopap(ChildPopapViewModel viewModel, IViewManager viewManager)
        {
            Title = "Ученик";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Stays above any window that is not itself topmost.
            Topmost = true;

            var panel = new StackPanel { Margin = new Thickness(10) };
            if (viewModel.PhotoPath != null)
                panel.Children.Add(new Image { Source = new BitmapImage(new Uri(viewModel.PhotoPath)), Height = 200 });

            panel.Children.Add(new TextBlock { Text = viewModel.Balance });
            panel.Children.Add(new TextBlock { Text = viewModel.OrderSum });
            panel.Children.Add(new TextBlock { Text = viewModel.PaySum });
            panel.Children.Add(CreateButton("Оплатить школьной картой", viewModel.Pay));
            panel.Children.Add(CreateButton("Заблокировать карту", viewModel.BlockCard));
            panel.Children.Add(CreateButton("Отмена", () => { }));
            Content = panel;
        }

        private Button CreateButton(string caption, Action action)
        {
            var button = new Button { Content = caption, Margin = new Thickness(0, 5, 0, 0) };
            button.Click += (sender, args) =>
            {
                action();
                Close();
            };
            return button;
        }
    }
}
