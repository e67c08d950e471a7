/*
 * Shows a five-second error notification that the child's card is blocked and iikoCard payment is
 * unavailable, but only when CardBlocked is set.
 */
using System;
using Plugin.App.Extensions;
using SchoolRestClients.Models;

namespace Plugin.App.Helpers
{
    class CardBlockedNotifer
    {
        public static void TryShowCardBlockedMessage(Child child)
        {
            if (child.CardBlocked)
            {
                PluginContext.Operations.AddErrorMessage(
                    "Карта ученика заблокирована. Оплата iikoCard недоступна",
                    TimeSpan.FromSeconds(5)
                );
            }
        }
    }
}
