/*
 * Turns a ChildPopapModel into ruble display strings and passes the button actions through to the
 * model.
 */
using System.Linq;
using Plugin.App.Wpf.Models;

namespace Plugin.App.Wpf.ViewModels
{
    public class ChildPopapViewModel
    {
        private readonly ChildPopapModel model;

        public ChildPopapViewModel(ChildPopapModel model)
        {
            this.model = model;
            // Only the first photo is cached and used; with no photos, PhotoPath is null.
            PhotoPath = model.Child.Photos.Select(photo => PluginContext.ImageClient.CachingFile(photo.Url)).FirstOrDefault();
        }

        public string PhotoPath { get; }
        public string Balance => $"Баланс ученика: {model.Child.Balance} рублей";
        public string OrderSum => $"Сумма заказа: {model.Order.ResultSum} рублей";
        public string PaySum => $"Оплата школьной картой: {model.IikoPaySum} рублей";

        public void Pay() => model.Pay();

        public void BlockCard() => model.BlockCard();
    }
}
