namespace Renvirio.Common.Ui.ErrorHandling
{
   /// <summary>
   /// Log levels for ErrorHandler.LogMessage.
   /// </summary>
   public class ErrorSeverity
   {
      /// <summary>
      /// The only level defined; callers pass it as a plain int.
      /// </summary>
      public const int Error = 0;
   }
}
