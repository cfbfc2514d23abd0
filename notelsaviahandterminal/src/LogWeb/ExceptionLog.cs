/*
 * Sends error reports to the web log through the tjenester2 web service. A report that is not
 * delivered (an error or a false reply) is kept as an ExceptionLogEntry and sent again by
 * ResendFailedExceptions, which the sync service calls on every timer tick. The log is called
 * from AppDomain.FirstChanceException, so it never throws (apart from ThrowException, see
 * SendToWebLog) and ignores every call made while it is already at work: the busy flag is an
 * AsyncLocal, so it also covers the rest of each send on other threads and the exceptions thrown
 * there.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Widget;
using BusinessLibrary.Utils;
using no.telsavia.handterminal.no.telsavia.tjenester2;

namespace no.telsavia.handterminal.LogWeb
{
    public class ExceptionLog
    {
        private static readonly ExceptionLog instance = new ExceptionLog();
        private static readonly AsyncLocal<bool> busy = new AsyncLocal<bool>();

        private readonly List<ExceptionLogEntry> failedEntries = new List<ExceptionLogEntry>();
        private readonly WebService webService;

        private ExceptionLog()
        {
            webService = new WebService();
            webService.RapporterUnntak_v3Completed += WebService_RapporterUnntak_v3Completed;
        }

        public static ExceptionLog Instance()
        {
            return instance;
        }

        /// <summary>
        /// Starts the send and returns at once. With OnErrorDeliveryFailure.ThrowException it
        /// waits for the reply instead and throws when the report was not delivered; the entry
        /// is kept for a resend in every case.
        /// </summary>
        public void SendToWebLog(ErrorMessageArgs args)
        {
            if (busy.Value || args == null)
                return;

            Delivery delivery = null;
            busy.Value = true;
            try
            {
                delivery = new Delivery(new ExceptionLogEntry(DateTime.Now, CreateExceptionInfo(args)), args.OnDeliveryFailure);
                webService.RapporterUnntak_v3Async(delivery.Entry.ExceptionInfo, delivery);

                if (delivery.OnFailure == OnErrorDeliveryFailure.ThrowException)
                    delivery.Done.Wait();
            }
            catch (Exception)
            {
                if (delivery != null)
                    Keep(delivery.Entry);
            }
            finally
            {
                busy.Value = false;
            }

            if (delivery != null && delivery.OnFailure == OnErrorDeliveryFailure.ThrowException && !delivery.Delivered)
                throw new Exception("Feilmeldingen kunne ikke leveres til weblogg", delivery.Error);
        }

        /// <summary>
        /// Sends every kept entry again. Each one is taken off the list while it is under way and
        /// comes back only if it fails once more.
        /// </summary>
        public void ResendFailedExceptions()
        {
            if (busy.Value)
                return;

            busy.Value = true;
            try
            {
                List<ExceptionLogEntry> entries;
                lock (failedEntries)
                {
                    entries = new List<ExceptionLogEntry>(failedEntries);
                    failedEntries.Clear();
                }

                foreach (var entry in entries)
                    webService.RapporterUnntak_v3Async(entry.ExceptionInfo, new Delivery(entry, OnErrorDeliveryFailure.None));
            }
            catch (Exception)
            {
            }
            finally
            {
                busy.Value = false;
            }
        }

        private void WebService_RapporterUnntak_v3Completed(object sender, RapporterUnntak_v3CompletedEventArgs e)
        {
            var delivery = (Delivery)e.UserState;
            try
            {
                delivery.Error = e.Error;
                delivery.Delivered = e.Error == null && !e.Cancelled && e.Result;
                if (!delivery.Delivered)
                {
                    Keep(delivery.Entry);
                    if (delivery.OnFailure == OnErrorDeliveryFailure.ShowMessage)
                        ShowDeliveryFailure();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                delivery.Done.Set();
            }
        }

        private void Keep(ExceptionLogEntry entry)
        {
            lock (failedEntries)
            {
                failedEntries.Add(entry);
            }
        }

        private static void ShowDeliveryFailure()
        {
            new Handler(Looper.MainLooper).Post(() =>
            {
                try
                {
                    Toast.MakeText(Application.Context, "Feilmeldingen kunne ikke sendes. Den sendes på nytt senere.", ToastLength.Long).Show();
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Every caller passes an empty ProgramInfo, so the program name and the app's version
        /// code are filled in when they are missing.
        /// </summary>
        private static ExceptionInfo CreateExceptionInfo(ErrorMessageArgs args)
        {
            var programInfo = args.ProgramInfo ?? new ProgramInfo();
            var exception = args.Exception;

            return new ExceptionInfo
            {
                Programnavn = string.IsNullOrEmpty(programInfo.Programnavn) ? "Handterminal" : programInfo.Programnavn,
                Programfunksjon = programInfo.Programfunksjon,
                Versjonsnummer = string.IsNullOrEmpty(programInfo.Versjonsnummer) ? GetVersion() : programInfo.Versjonsnummer,
                Kundeinfo = programInfo.Kundeinfo,
                ExceptionType = exception?.GetType().FullName,
                Message = exception?.Message,
                StackTrace = exception?.ToString(),
                Comment = args.Comment,
                FormTitle = args.FormTitle,
                Critical = args.Critical,
                Time = DateTime.Now
            };
        }

        private static string GetVersion()
        {
            try
            {
                return new AppUtil().GetVersion().ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }

        private class Delivery
        {
            public Delivery(ExceptionLogEntry entry, OnErrorDeliveryFailure onFailure)
            {
                Entry = entry;
                OnFailure = onFailure;
            }

            public ExceptionLogEntry Entry { get; }
            public OnErrorDeliveryFailure OnFailure { get; }
            public ManualResetEventSlim Done { get; } = new ManualResetEventSlim();
            public Exception Error { get; set; }
            public bool Delivered { get; set; }
        }
    }
}
