using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Transformer.Forms
{
 /// <summary>
 /// Returns an exit code: 0 after the main form closes, 1 when the Excel COM type cannot be
 /// resolved.
 /// </summary>
 internal static class Program
 {
  #region Constants

  private const int NOT_RUNNING = -2;
  private const int RUNNING = -1;

  private const int
   EXIT_NORMAL = 0,
   EXIT_ABNORMAL = 1,
   EXIT_USER = 2;

  #endregion

  #region Data members

  private static string _traceFile;
  private static TraceListener _traceListener;

  #endregion

  /// <summary>
  /// The main entry point for the application.
  /// </summary>
  [STAThread]
  private static int Main(string[] args)
  {
   // Initialize the tracefile and tracelistener.
   _traceFile = string.Format("./trace-{0:yyyyMMdd}.txt", DateTime.Now);
   // The file name carries only the date, so every run on the same day writes to the same trace
   // file.
   _traceListener = new TextWriterTraceListener(_traceFile);

   // Subscribe the tracelistener for trace events.
   Trace.Listeners.Add(_traceListener);
   Trace.TraceInformation("Starting new trace log at {0:yyyy-MM-dd HH:mm:ss}.", DateTime.Now);
   Trace.TraceInformation("Starting application, version: {0}.", Assembly.GetExecutingAssembly().GetName().Version);

   // Register event handlers.
   Application.ApplicationExit += Application_ApplicationExit;
   // Must be registered before Application.Run so exceptions on the UI thread reach the dialog
   // instead of ending the process.
   Application.ThreadException += Application_ThreadException;

   // Set visual style.
   Application.EnableVisualStyles();
   Application.SetCompatibleTextRenderingDefault(false);

   // Check for Excel COM type.
   if (GetExcelType() == null)
   {
    Trace.TraceError("Unable to resolve COM type 'Excel.Application'.");
    MessageBox.Show("Please install Microsoft Office Excel 2007 with Office Primary Interop Assemblies.");
    // Returns before any form is created, so the application never starts without Excel.
    return EXIT_ABNORMAL;
   }

   Trace.TraceInformation("COM type 'Excel.Application' resolved.");

   // Load mainform and check file options.
   MainForm mainForm = new MainForm();

   // When user clicks 'open with' on a custom file type we want to open the file.
   if (args.Length > 0)
    mainForm.CurrentFileName = args[0];

   // Show the mainform.
   Application.Run(mainForm);
   return EXIT_NORMAL;
  }

  /// <summary>
  /// Where COM activation is not implemented (Mono), the interop assembly's Application type is
  /// resolved instead.
  /// </summary>
  private static Type GetExcelType()
  {
   try
   {
    return Type.GetTypeFromProgID("Excel.Application");
   }
   catch (NotImplementedException)
   {
    return Type.GetType("Microsoft.Office.Interop.Excel.Application, Microsoft.Office.Interop.Excel");
   }
  }

  private static void Application_ApplicationExit(object sender, EventArgs e)
  {
   Trace.TraceInformation("Closing application.");
   _traceListener.Close();
  }

  private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
  {
   if (e.Exception != null)
   {
    // Abort closes the application; any other choice, such as Continue, keeps it running after the
    // failed event.
    using (ThreadExceptionDialog errorDialog = new ThreadExceptionDialog(e.Exception))
    {
     Trace.TraceError(e.Exception.ToString());
     DialogResult result = errorDialog.ShowDialog();
     if (result == DialogResult.Abort)
      Application.Exit();
    }
   }
  }
 }
}
