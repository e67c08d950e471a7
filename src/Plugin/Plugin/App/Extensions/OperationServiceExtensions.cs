/*
 * Wraps the front API's notification, error and warning calls so callers pass only the text. Each
 * wrapper supplies the fixed source name "SchoolPlugin" and a five-second display time when no
 * timeout is given.
 */
using System;
using Resto.Front.Api;

namespace Plugin.App.Extensions
{
    public static class OperationServiceExtensions
    {
        public static void AddNotificationMessage(
            this IOperationService operationService,
            string message,
            TimeSpan? timeout = null)
        {
            // Only a null timeout falls back to 5 seconds; an explicit TimeSpan.Zero is passed
            // through as zero.
            operationService.AddNotificationMessage(message, "SchoolPlugin", timeout ?? TimeSpan.FromSeconds(5));
        }
        public static void AddErrorMessage(
            this IOperationService operationService,
            string message,
            TimeSpan? timeout = null)
        {
            operationService.AddErrorMessage(message, "SchoolPlugin", timeout ?? TimeSpan.FromSeconds(5));
        }

        public static void AddWarningMessage(
            this IOperationService operationService,
            string message,
            TimeSpan? timeout = null)
        {
            operationService.AddWarningMessage(message, "SchoolPlugin", timeout ?? TimeSpan.FromSeconds(5));
        }
    }
}
