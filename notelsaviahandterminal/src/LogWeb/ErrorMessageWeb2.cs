/*
 * Holds the data objects used for error reporting. ErrorMessageArgs bundles an exception and/or
 * comment with the ProgramInfo that describes the app. ExceptionLogEntry pairs a captured
 * ExceptionInfo with the time it was recorded. ProgramInfo carries the app's name, function,
 * version and optional customer text. These types only carry values and do no sending themselves.
 */
using System;
using no.telsavia.handterminal.no.telsavia.tjenester2;

namespace no.telsavia.handterminal.LogWeb
{
	public class ErrorMessageArgs
	{
		public ErrorMessageArgs(ProgramInfo programInfo)
		{
			this.ProgramInfo = programInfo;
			// Every other constructor chains here. Each instance therefore starts with
			// OnDeliveryFailure set to None, and its ProgramInfo stays fixed for its lifetime.
			this.OnDeliveryFailure = OnErrorDeliveryFailure.None;
		}
		public ErrorMessageArgs(ProgramInfo programInfo, Exception exception)
			: this(programInfo)
		{
			this.Exception = exception;
		}
		public ErrorMessageArgs(ProgramInfo programInfo, Exception exception, string comment)
			: this(programInfo, exception)
		{
			Comment = comment;
		}
		public ErrorMessageArgs(ProgramInfo programInfo, string comment)
			: this(programInfo)
		{
			Comment = comment;
		}
		public ProgramInfo ProgramInfo { get; private set; }
		public Exception Exception { get; set; }
		public string Comment { get; set; }
		public string FormTitle { get; set; }
		public Boolean Critical { get; set; }
		public OnErrorDeliveryFailure OnDeliveryFailure { get; set; }
	}

	public class ExceptionLogEntry
	{
		public ExceptionLogEntry(DateTime timeStamp, ExceptionInfo exceptionInfo)
		{
			TimeStamp = timeStamp;
			ExceptionInfo = exceptionInfo;
		}

		/// <summary>
		/// Both values are set only in the constructor, so an entry does not change after creation.
		/// </summary>
		public DateTime TimeStamp { get; private set; }
		public ExceptionInfo ExceptionInfo { get; private set; }
	}

    /// <summary>
    /// Personlig app informasjon
    /// </summary>
    public class ProgramInfo
    {
        /// <summary>
        /// Programnavn (teksten som havner i 'Java-programmet' feltet).
        /// </summary>
        public string Programnavn { get; set; }
        /// <summary>
        /// Viderere funksjonsbeskrivelse (teksten som havner i 'Programfunksjon' feltet).
        /// </summary>
        public string Programfunksjon { get; set; }
        /// <summary>
        /// Versjonsnummer
        /// </summary>
        public string Versjonsnummer { get; set; }
        /// <summary>
        /// Optional og kan sendes etter første bruk.
        /// </summary>
        public string Kundeinfo { get; set; }
    }
}
