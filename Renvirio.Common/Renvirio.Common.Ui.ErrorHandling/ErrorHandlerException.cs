namespace Renvirio.Common.Ui.ErrorHandling
{
   using System;

   /// <summary>
   /// An error as the ErrorHandler logs and shows it: the message, extra lines of
   /// information and the stack trace of the exception that caused it.
   /// </summary>
   public class ErrorHandlerException : Exception
   {
      private string[] extraMessage;
      private string stack;

      public ErrorHandlerException(string message, string[] extra) : base(message)
      {
         extraMessage = extra;
         // No inner exception here, so Stack is an empty string rather than null.
         stack = "";
      }

      public ErrorHandlerException(Exception inner, string[] extra) : base(inner.Message, inner)
      {
         extraMessage = extra;
         // Taken at construction; StackTrace is null for an exception that was never thrown.
         stack = inner.StackTrace;
      }

      public string[] ExtraMessage
      {
         get {return extraMessage;}
      }

      public string Stack
      {
         get {return stack;}
      }
   }
}
