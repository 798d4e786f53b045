#define TRACE

namespace EvdeTec.Appender 
{
	/// <summary>
	/// Implementation of <see cref="T:log4net.Appender.IAppender" /> that 
	/// sends logging events to the <c>System.Diagnostics.Trace</c> system.
	/// </summary>
	/// <remarks>
	/// <para>
	/// When configured with a layout that ignores Exceptions, any <see cref="M:log4net.Core.LoggingEvent.GetExceptionString" />
	/// of the event will be written to the attached diagnostic trace listeners.
	/// Otherwise, Trace Listeners receive only the message.
	/// </para>
	/// <para>
	/// The logger name is passed as the Category to the trace system.
	/// </para>
	/// </remarks>
	public class TraceAppender : log4net.Appender.AppenderSkeleton 
    {
        
		/// <summary>
		/// Immediate flush means that the underlying writer or output stream
		/// will be flushed at the end of each append operation.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Immediate flush is slower but ensures that each append request is
		/// actually written. If <see cref="P:EvdeTec.Appender.TraceAppender.ImmediateFlush" /> is set to
		/// <c>false</c>, then there is a good chance that the last few
		/// logs events are not actually written to persistent media if and
		/// when the application crashes.
		/// </para>
		/// <para>
		/// The default value is <c>true</c>.
		/// </para>
		/// </remarks>
		private bool m_immediateFlush = true;


		#region Public Instance Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>
		/// <para>This constructor is provided to allow subclasses to be configured
		/// without setting the <see cref="P:EvdeTec.Appender.TraceAppender.Layout" /> property</para>
		/// </remarks>
		public TraceAppender()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="layout">the layout to use with this appender</param>
		[System.Obsolete("Instead use the default constructor and set the Layout property")]
		public TraceAppender(log4net.Layout.ILayout layout) : 
				this()
		{
			// Same result as the default constructor followed by setting Layout, which the
			// Obsolete attribute points callers to.
			this.Layout = layout;
		}

		#endregion Public Instance Constructors


		#region Public Instance Properties
        
		/// <summary>
		/// Flag to indicate if appender should immediatly flush on each event
		/// </summary>
		/// <remarks>
		/// <para>
		/// If this option is set to <c>true</c>, then the appender
		/// will flush at the end of each write. This is slow but ensures
		/// that the data is flushed even if the application fails.
		/// </para>
		/// <para>
		/// The default value is <c>true</c>.
		/// </para>
		/// </remarks>
		public bool ImmediateFlush 
		{
			// Defaults to true, so each event is flushed unless configuration turns this off.
			get { return m_immediateFlush; }
			set { m_immediateFlush = value; }
		}

		#endregion Public Instance Properties

		/// <summary>
		/// This method is called by the <see cref="M:log4net.Appender.AppenderSkeleton.DoAppend(log4net.Core.LoggingEvent)" /> method.
		/// </summary>
		/// <param name="loggingEvent">The event to log.</param>
		/// <remarks>
		/// <para>
		/// Writes the event to the system trace using the <c>System.Diagnostics.Trace.Write(string,string)</c> method.
		/// </para>
		/// <para>
		/// The Category of the trace event will be the same as the logger name.
		/// </para>
		/// </remarks>
		protected override void Append(log4net.Core.LoggingEvent loggingEvent) 
		{
			// Render the event and write the rendered text
			// By default this will include any exceptions
			// but you can use an event evaluator to exclude the exnception text
			System.Diagnostics.Trace.Write(RenderLoggingEvent(loggingEvent), loggingEvent.LoggerName);
            
			// Trace.Write and Trace.Flush carry the Conditional("TRACE") attribute, so these calls
			// are compiled only because TRACE is defined at the top of this file. Flushing empties
			// every listener in Trace.Listeners after each event. With ImmediateFlush false,
			// output stays in listener buffers until the listeners flush themselves.
			if (m_immediateFlush) 
			{
				System.Diagnostics.Trace.Flush();
			}
		}

		/// <summary>
		/// Gets a value indicating whether the appender requires a layout to be set.
		/// </summary>
		/// <value><c>true</c></value>
		/// <remarks>
		/// <para>
		/// This appender requires a <see cref="P:EvdeTec.Appender.TraceAppender.Layout" /> to be set.
		/// </para>
		/// </remarks>
		protected override bool RequiresLayout 
		{
			// Returning true tells the base class that a Layout must be set before this appender
			// writes, since each event is rendered to text first.
			get { return true; }
		}
	}
}
