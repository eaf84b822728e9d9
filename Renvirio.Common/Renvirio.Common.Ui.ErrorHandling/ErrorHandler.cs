/*
 * Central singleton that reports errors, warnings, messages and progress for a Windows Forms
 * application. Instance creates the single object on first use and initialises it with a
 * placeholder name; a later Init call with a real name opens the proper log file in a year and
 * month folder. Every Error, UserError and CriticalError overload ends in Error(int,
 * ErrorHandlerException, bool), which logs, may write an XML error file, appends to the error
 * list, raises ErrorNotifyHandler and, unless NoUi is set, shows a dialog. Progress calls go to
 * ProgressWindowHandler subscribers when any exist, otherwise to a ProgressWindow this object
 * owns. Most members swallow exceptions, so reporting a fault does not throw into the caller.
 */
namespace Renvirio.Common.Ui.ErrorHandling
{
   using System;
   using Smtp = System.Net.Mail;
   using System.Data;
   using System.Collections;
   using System.Text;
   using System.Windows.Forms;
   using System.Xml;
   using System.Diagnostics;
   using System.Runtime.CompilerServices;
   using Microsoft.Win32;
   using DraneVo = Renvirio.Common.Bu.DraneVo;
   using ui=Renvirio.Common.Ui.LogFile;
   using System.IO;

   public class ErrorHandler
   {
      /// <summary>
      /// Folder for the log and error files, built by InternalInit; it always ends with a backslash
      /// after the year and month folders.
      /// </summary>
      private string logPath;
      /// <summary>
      /// The single shared object, created lazily by Instance.
      /// </summary>
      private static ErrorHandler ErrHandler=null;
      /// <summary>
      /// Static flag set only when InternalInit finishes with a real application name; while it is
      /// false, each Init call redoes the folder and writer setup, so a later Init replaces the
      /// placeholder setup done by Instance.
      /// </summary>
      private static bool initialised=false;

      /// <summary>
      /// The first argument receives the same message text that is placed in the event args, not
      /// the name of a sending object.
      /// </summary>
      public delegate void ErrorNotifyDelegate(string sender, DraneVo.ExceptionEventArgs e);
      private ErrorNotifyDelegate errorNotify=null;
      /// <summary>
      /// Synchronized accessors lock on the instance, the same lock the lock(this) blocks below
      /// use.
      /// </summary>
      public event ErrorNotifyDelegate ErrorNotifyHandler
      {
         [MethodImpl(MethodImplOptions.Synchronized)]
         add
         {
            errorNotify+=value;
         }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove
         {
            errorNotify-=value;
         }
      }

      /// <summary>
      /// Actions forwarded to ProgressWindowHandler subscribers in place of driving the built-in
      /// window.
      /// </summary>
      public enum ProgressWindowAction
      {
         OpenPercentageWindow,
         OpenMarqueeWindow,
         CloseWindow,
         SetAction,
         SetPercentage
      }

      /// <summary>
      /// Callers pass an empty text for SetPercentage and CloseWindow, and 0 for the percentage on
      /// every action except SetPercentage.
      /// </summary>
      public delegate void ProgressWindowDelegate(ProgressWindowAction action,string text,double percentage);
      ProgressWindowDelegate progressWindowNotify=null;
      public event ProgressWindowDelegate ProgressWindowHandler
      {
         [MethodImpl(MethodImplOptions.Synchronized)]
         add
         {
            progressWindowNotify+=value;
         }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove
         {
            progressWindowNotify-=value;
         }
      }

      private string applicationName;
      public string ApplicationName
      {
         get {return applicationName;}
         set {applicationName=value; }
      }

      private bool createErrorFiles;
      public bool CreateErrorFiles
      {
         get {return createErrorFiles;}
         set {createErrorFiles=value;}
      }

      /// <summary>
      /// Log writer created by InternalInit; while it is null, Log drops messages and sets
      /// loggingLost.
      /// </summary>
      ui.Writer log=null;
      /// <summary>
      /// Set by every Error call and cleared only through the ErrorRaised setter.
      /// </summary>
      bool errorRaised=false;
      /// <summary>
      /// One line per reported error, separated by newline characters.
      /// </summary>
      string errorList="";
      /// <summary>
      /// Set when a message arrives before any writer exists, so the next InternalInit can note the
      /// loss in the new log; nothing resets it.
      /// </summary>
      bool loggingLost=false;
      bool noUI=false;
      /// <summary>
      /// Built-in progress window, reused across opens until CloseProgressWindow sets it back to
      /// null.
      /// </summary>
      ProgressWindow progressWindow=null;
      /// <summary>
      /// Chooses ErrorWindow over a plain MessageBox in Error.
      /// </summary>
      bool advancedErrorMessages=false;

		/// <summary>
		/// Private, so the only way to get an object is through Instance.
		/// </summary>
		private ErrorHandler()
		{
                         
         CreateErrorFiles=false;
		}



      /// <summary>
      /// Get the ErrorHandler.
      /// ONLY USED FOR LEGACY PURPOSES!!!! DO NOT USE IN NEW UI's.
      /// This is provided for legacy UI's so that they can get the
      /// instance of the ErrorHandler after it has been DI'ed. This
      /// Does work, however, DI should be used instead. Use the ErrorHandler.Instance
      /// property sparsely, and in new UI's don't use it at all.
      /// </summary>
      public static ErrorHandler GetInstance()
      {
         return(Instance);
      }

      /// <summary>
      /// On first access, creates the object and initialises it with the product name plus a
      /// NotInitialised suffix and an empty log folder, which sends InternalInit to its default
      /// folder.
      /// </summary>
      public static ErrorHandler Instance
      {
         get
         {
            if(ErrHandler==null)
            {
               ErrHandler=new ErrorHandler();
               ErrHandler.Init(Application.ProductName+"-NotInitialised","",true);
            }
            return(ErrHandler);
		}
	  }

      /// <summary>
      /// Needs the writer created by InternalInit; before that, log is null and this setter throws,
      /// since nothing here catches it.
      /// </summary>
      public bool SuspendLogging 
      {
         set
         {
            lock(this)
            {
               log.SuspendLogging=value;
            }
         }
      }

      public bool SuspendAllowed 
      {
         set
         {
            lock(this)
            {
               log.SuspendAllowed=value;
            }
         }
      }

      public void Init(string appName,string logDir)
      {
         InternalInit(appName,logDir,false);
      }

		/// <summary>
		/// Works out the log folder and opens the writer. For example, logDir "D:\Logs\" becomes
		/// "D:\Logs\yyyy\MM\" with the current year and month, and the file is
		/// "&lt;appName&gt;_&lt;machine&gt;.log". A logDir with no trailing backslash is joined
		/// directly to the year. The flag done is reused as a scratch value at each step. Any
		/// exception is swallowed, leaving the earlier writer in place.
		/// </summary>
		private void InternalInit(string appName,string logDir,bool detailedErrorInfo)
		{
			bool done=initialised;

         if(!done)
         {
            try
            {
               logPath=logDir;
               // An empty logDir selects the default folder under the user's documents, or under
               // the executable's folder when the documents path is empty.
               done=(logPath.Length==0);
               if(done)
               {
                  string folder=Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                  done=(folder.Length==0);
                  if(done)
                  {
                     folder=Application.ExecutablePath;
                     // When the executable path has no backslash, folder stays the full executable
                     // path.
                     int i=folder.LastIndexOf('\\');
                     done=(i==-1);
                     if(!done)
                     {
                        folder=folder.Substring(0,i);
                     }

                  }
                  logPath=folder + "\\RenvirioLog\\";
               }

               // Year and month folders give each month its own log file.
               logPath=logPath+DateTime.Now.ToString("yyyy") + "\\";
               logPath=logPath+DateTime.Now.ToString("MM") + "\\";

               done=Directory.Exists(logPath);
               if(!done)
               {
                  Directory.CreateDirectory(logPath);
               }

               ApplicationName=appName;
               string logName=logPath+ApplicationName+"_"+Environment.MachineName+".log";
               log=new ui.Writer(logName,true,false);
               // Records in the new log that messages were dropped before any writer existed.
               done=!loggingLost;

    
               if(!done)
               {
                  log.Output(0,"Some logging was lost",true);
               }

               // The placeholder name from Instance ends with NotInitialised, so initialised stays
               // false and a later Init with a real name runs the setup again.
               done=applicationName.EndsWith("NotInitialised");
               if(!done)
               {
                  // if initialised is set there should be no need to try the NotInitialised \ RenvirioLog stuff every time Instance is called
                  initialised=true;
               }
            }
            catch {}
         }
      }

      public bool AdvancedErrorMessages
      {
         set {advancedErrorMessages=value;}
      }

      public void Init(string appName,string logDir,bool detailedErrorInfo)
      {
         InternalInit(appName,logDir,detailedErrorInfo);   
      }

      public void ErrorNotify(string message,ErrorHandlerException ex)
      {
         // Subscribers are called on the caller's thread, and from Error while its lock is held.
         if(errorNotify!=null)
         {
            errorNotify(message,new DraneVo.ExceptionEventArgs(message,ex));
         }
      }

      private void InternalClear()
		{
			try
			{
				lock(this)
				{
					if(log!=null)
					{
						log.Clear();
					}
				}
			}
			catch{}
		}
		/// <summary>
		/// Under the instance lock, a null writer marks loggingLost instead of writing; exceptions
		/// from the writer are swallowed.
		/// </summary>
		private void Log(int errorNumber,string message,bool isError)
		{
			try
			{
				lock(this)
				{
					if(log!=null)
					{
						log.Output(errorNumber,message,isError);
					}
					else
					{
						loggingLost=true;
					}
				}
         }
         catch 
         {
         }
      }

      public bool ErrorRaised
      {
         get
         {
            bool val;
            lock(this)
            {
               val=errorRaised;
            }
            return(val);
         }
         // Setting false also empties ErrorList, so callers can check after a batch of work and
         // then reset both; setting true keeps the list.
         set
         {
            lock(this)
               {errorRaised=value;
                  if(!errorRaised)
                        {errorList="";}
               }
         }
      }

      public string ErrorList
      {
         get
         {string val;
            lock(this)
               {val=errorList;}
            return(val);}
      }

      /// <summary>
      /// ShowUi and NoUi are two opposite views of the same noUI flag.
      /// </summary>
      public bool ShowUi
      {
         get
         {
            bool val;
            lock(this)
            {
               val=!noUI;
            }
            return(val);
         }
         set
         {
            lock(this)
            {
               noUI=!value;
            }
         }
      }

      public bool NoUi
      {
         get
         {
            bool val;
            lock(this)
            {
               val=noUI;
            }
            return(val);
         }
         set
         {
            lock(this)
            {
               noUI=value;
            }
         }
      }

      /// <summary>
      /// Returns "" when CreateErrorFiles is off. If a step fails after the name is built, the
      /// failure is logged at level 9 and the returned path is whatever path held at that point.
      /// </summary>
      string CreateErrorFile(int errorNumber,ErrorHandlerException e)
      {
         string path="";
         
         if(CreateErrorFiles)
         {
				try
				{
					// The sortable "s" format contains colons, which the regular expression below
					// turns into underscores.
					string strDateTime = DateTime.Now.ToString("s");
					StringBuilder builder = new StringBuilder(logPath);

					path = ApplicationName + "_" + Environment.MachineName + "_" + strDateTime + "_"+errorNumber;

					// logPath already ends with a backslash, so the folder becomes the monthly
					// folder plus Errors.
					builder.Append(@"Errors\");

					if(!System.IO.Directory.Exists(builder.ToString()))
					{
						System.IO.Directory.CreateDirectory(builder.ToString());
					}

					string filename = e.Message;
					// Each run of quotes, brackets, CR, LF, slashes, colon, asterisk, question
					// mark, angle brackets, pipe or space becomes a single underscore; for
					// example, the message "File not found: a.txt" yields "File_not_found_a.txt".
					string fName=System.Text.RegularExpressions.Regex.Replace(path + "_" + filename,"['\\[\\]\\r\\n\\\\:/*?\"<>| ]+","_");

					// Limits the name to 150 characters before ".xml" is added.
					if(fName.Length>150)
					{
						fName=fName.Substring(0,150);
					}
					
					path = builder+fName+".xml";

					// Writes one error element holding the number, the text, one info element per
					// extra message, the stack trace, two build strings and the user name.
					XmlTextWriter writer = new XmlTextWriter(path,System.Text.Encoding.UTF8);
				
					try
					{
						writer.WriteStartElement("error");
						writer.WriteElementString("number",errorNumber.ToString());
						writer.WriteElementString("text",e.Message);
			
						if(e.ExtraMessage!=null)
						{
							foreach(string s in e.ExtraMessage)
							{
								writer.WriteElementString("info",s);
							}
						}

						writer.WriteElementString("trace",e.Stack);
			
						writer.WriteElementString("GlobalCBMBuild",GetGlobalCBMBuildString());
						writer.WriteElementString("CBM1Build",GetCBM1BuildString());

						writer.WriteElementString("User",Environment.UserName);
			
						writer.WriteEndElement();
					}
					finally
					{
						writer.Close();
					}
				}
				catch(Exception ex)
				{
					LogMessage(9,"Can not create error file : "+ex.Message);
				}
			}

			return(path);         
		}

      /// <summary>
      /// Registry.GetValue returns the default "1" when the value is missing, and null when the key
      /// is missing; ToString on null throws, and the catch then gives "0".
      /// </summary>
      private string GetGlobalCBMBuildString()
		{
			string buildString;

			try
			{
				buildString = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Renvirio\KangoCalibrationSoftware2\GlobalCBM", "Build","1").ToString();
			}
			catch
			{
				buildString="0";
			}

			return(buildString);
		}

		/// <summary>
		/// Reads the install folder from the registry, using a default folder when the value is
		/// missing, opens update.xml there and returns the buildnumber attribute of the first
		/// UpdateZipFile element; the result is "0" when no such element exists or any step fails.
		/// </summary>
		private string GetCBM1BuildString()
		{
			string buildString;
      
			try
			{
				string path=Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Renvirio\KangoCalibrationSoftware\Installation", "LocalPath",@"C:\Program Files\Jaldeto Lorrarel\Kango Calibration Software\").ToString();

				XmlTextReader reader=new XmlTextReader(path+"update.xml");

				buildString="0";

				while(reader.Read())
				{
					if(reader.Name=="UpdateZipFile")
					{
						buildString=reader.GetAttribute("buildnumber");
						break;
					}
				}
				reader.Close();
			}
			catch
			{
				buildString="0";
			}

			return(buildString);
		}

		public void Clear()
		{
			try
			{
				if(log!=null)
				{
					InternalClear();
				}
			}
			catch{}
		}

      public void Error(int errorNumber,string msg)
      {
         Error(errorNumber,new ErrorHandlerException(msg,null));
      }
      public void Error(string msg)
      {
        Error(0,msg);
      }

      /// <summary>
      /// Logs the main message as an error with its number and each extra message as a separate
      /// non-error entry numbered 0; only errors that are not user errors get an XML error file.
      /// </summary>
      private string LogError(int errorNumber,ErrorHandlerException e,bool userError)
      {
         string path="";

         try
         {
            Log(errorNumber,e.Message,true);

            if(e.ExtraMessage!=null)
            {
               foreach(string s in e.ExtraMessage)
               {
					Log(0,s,false);
               }
            }
            if(!userError)
            {
               path=CreateErrorFile(errorNumber,e);
            }
         }
         catch{}

         return(path);
      }

      public void UserError(string msg)
      {
        UserError(0,msg);
      }

      public void UserError(int errorNumber,string msg)
      {
        // Passing true for userError skips the XML error file but still logs, notifies and shows
        // the dialog.
        Error(errorNumber,new ErrorHandlerException(msg,null),true);
      }

      void SendErrorMail(ErrorHandlerException e)
      {
      }

      /// <summary>
      /// The message becomes the first extra message, so the dialog shows "message : exception
      /// text".
      /// </summary>
      public void CriticalError(string message,Exception e)
      {
         ErrorHandlerException eh=new ErrorHandlerException(e,new string[]{message});
         Error(0,eh,false);
         SendErrorMail(eh);
      }

      public void CriticalError(string msg)
      {
         ErrorHandlerException e=new ErrorHandlerException(msg,null);
         Error(0,e,false);
         SendErrorMail(e);
      }

      public void Error(int errorNumber,ErrorHandlerException e)
      {
        Error(errorNumber,e,false);
      }

      /// <summary>
      /// The whole body runs inside lock(this), so notification handlers and the modal dialog run
      /// while the lock is held, and other threads calling locked members wait until the dialog
      /// closes.
      /// </summary>
      public void Error(int errorNumber,ErrorHandlerException e,bool userError)
      {
         try
         {
				string msg=null;
				lock(this)
				{
				  errorRaised=true;
				  string path=LogError(errorNumber,e,userError);

				  if(e.ExtraMessage!=null)
				  {
					 // A non-empty first extra message is used as a prefix; for example, extra
					 // "Saving" and message "Disk full" give "Saving : Disk full".
					 if(e.ExtraMessage[0]!=null && e.ExtraMessage[0]!="")
					 {
					  msg=e.ExtraMessage[0]+" : "+e.Message;
					 }
				  }

				  if(msg==null)
				  {
					 msg=e.Message;
				  }

				  errorList=errorList+msg+"\n";

				  ErrorNotify(msg,e);

				  if(!noUI)
				  {
					 if(advancedErrorMessages)
					 {
						ErrorWindow errorWindow = new ErrorWindow();
						errorWindow.Message=msg;
						errorWindow.DebugInfo=path;
						errorWindow.ErrorNumber=errorNumber;
						errorWindow.ShowDialog();
					 }
					 else
					 { 
						// A non-zero error number adds a help button whose page is chosen by that
						// number; error 0 gets a plain message box.
						if(errorNumber!=0)
						{
						  MessageBox.Show(msg,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1,0,"http://203.0.113.8/Wiki/Error"+errorNumber+".ashx");
						}
						else
						{
						  MessageBox.Show(msg,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
					 }
				  }
            }
         }
         catch{}
      }

      public void Error(Exception e,string message)
      {
         Error(0,new ErrorHandlerException(e,new String[]{message}));
      }

      public void Error(Exception e)
      {
         Error(0,new ErrorHandlerException(e,null));
      }

      /// <summary>
      /// Reports only when the expression is false, as error 0 with an "Assertion failed" prefix.
      /// </summary>
      public void Assert(bool expression,string msg)
      {
         if(!expression)
         {
            Error(0,"Assertion failed : "+msg);
         }
      }

      /// <summary>
      /// Always logged as a non-error entry; the dialog is skipped when NoUi is set.
      /// </summary>
      public void Warning(string msg)
      {
         try
         {
            Log(0,msg,false);
            if(!noUI)
               MessageBox.Show(msg, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
         }
         catch{}
      }

      public void Message(string msg)
      {
         try
         {
            Log(0,msg,false);
            // While a built-in progress window is open, the message replaces its action text in
            // place of a modal box, so long operations are not interrupted.
            if(!noUI)
            {
               if(progressWindow==null)
               {
                  MessageBox.Show(msg,"Message",MessageBoxButtons.OK,MessageBoxIcon.Information);
               }else
               {
                  progressWindow.Action = msg;
               }
            }
         }
         catch{}
      }

      /// <summary>
      /// The level is passed to the writer in the error-number slot; level 9 is used here for
      /// diagnostic entries.
      /// </summary>
      public void LogMessage(int level,string msg)
      {
         Log(level,msg,false);
      }

      /// <summary>
      /// Private bytes of the current process, or 0 if the query throws.
      /// </summary>
      public long GetUsedMemory()
      {
         long bytesUsed=0;

         try
         {
            bytesUsed=Process.GetCurrentProcess().PrivateMemorySize64;
         }catch{}

         return(bytesUsed);
      }

      public void LogUsedMemory(string msg)
      {
         LogMessage(9,msg+" memory used "+GetUsedMemory().ToString()+" bytes");//add memeory used (no acutal info just usefull for fault finding)
      }

      /// <summary>
      /// With NoUi set, or if the box throws, returns false without asking. Each answer is logged
      /// at level 9.
      /// </summary>
      public bool AskYesNo(string prompt)
      {
         bool result=false;
         try
         {
            if(!noUI)
            {
               DialogResult res=MessageBox.Show(prompt,"Question",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
               if(res==DialogResult.Yes)
               {
                  Log(9,prompt+" (answered:YES)",false);
                  result=true;
               }
               else
               {
                  Log(9,prompt+" (answered:NO)",false);
                  result=false;
               }
            }
         }
         catch{}
         return(result);
      }

      /// <summary>
      /// The 5 ms sleep keeps loops that call this from using a whole CPU core, while
      /// Application.DoEvents keeps the UI responsive.
      /// </summary>
      public void DoEvents()
      {
         System.Threading.Thread.Sleep(5);
         Application.DoEvents();
      }

      /// <summary>
      /// Waits while pumping messages, about every 5 ms; zero or negative seconds still run one
      /// DoEvents call.
      /// </summary>
      public void Delay(float seconds)
      {
         DoEvents();
         DateTime until=DateTime.Now.AddSeconds(seconds);
         while(DateTime.Now<until)
         {
            DoEvents();
         }
      }

      /// <summary>
      /// Two-digit uppercase hex separated by spaces; for example, {0x0A, 0xFF} gives "0A FF", and
      /// an empty array gives "".
      /// </summary>
      public string HexDump(byte[] buffer)
      {
         string dump="";
         bool first=true;
         foreach(byte c in buffer)
         {
            if(!first)
            {
               dump=dump+" ";
            }
            dump=dump + c.ToString("X2");
            first=false;
         }
         return(dump);
      }

      public string HexDump(char[] buffer)
      {
         string dump="";
         bool first=true;
         // The foreach converts each char to byte, so only its low eight bits appear; 'A' gives
         // "41".
         foreach(byte c in buffer)
         {
            if(!first)
            {
               dump=dump+" ";
            }
            dump=dump + c.ToString("X2");
            first=false;
         }
         return(dump);
      }

      public void OpenProgressWindow(string title)
      {
                OpenProgressWindow(title, false);
      }

      public void OpenProgressWindow(string title, bool marquee)
      {
         OpenProgressWindow(title, marquee, false);
      }
   
      /// <summary>
      /// Subscribers take priority over the built-in window. An existing window is reused, so
      /// showCancel applies only when a new window is created. Action, error text and percentage
      /// are reset on every open, and marquee is only switched on here, never off.
      /// </summary>
      public void OpenProgressWindow(string title, bool marquee, bool showCancel)
      {
         try
         {
            LogMessage(9, "Opening progress window : "+title);
            if(progressWindowNotify!=null)
            {
               progressWindowNotify(marquee? ProgressWindowAction.OpenMarqueeWindow: ProgressWindowAction.OpenPercentageWindow, title, 0);
            }
            else
            {
               if(!noUI)
               {
                  if(progressWindow==null)
                  {
                     progressWindow=new ProgressWindow(showCancel);
                  }
                  progressWindow.Text=title;
                  ProgressAction="";
                  progressWindow.Error="";
                  this.ProgressPercentage=0;
                  if(marquee)
                  {
                     progressWindow.Marquee = true;
                  }
               
                  progressWindow.Show();
                  DoEvents();
               }
            }
         }
         catch{}
      }

      /// <summary>
      /// False whenever there is no built-in window, including when subscribers handle progress.
      /// </summary>
      public bool ProgressCancelRequested
      {
         get
         {
            bool cancelRequested;
            if(progressWindow!=null)
            {
               cancelRequested=progressWindow.CancelRequested;
            }
            else
            { 
               cancelRequested=false;
            }

            return(cancelRequested);
         }
      }

      /// <summary>
      /// Without subscribers, this needs a window from OpenProgressWindow; a null window throws,
      /// and the exception is swallowed.
      /// </summary>
      public string ProgressAction
      {
         set
         {
            try
            {
               if(progressWindowNotify!=null)
               {
                  progressWindowNotify(ProgressWindowAction.SetAction,value,0);
               }
               else
               {
                  if(!noUI)
                  {
                     progressWindow.Action=value;
                     progressWindow.Refresh();
                     DoEvents();
                  }
               }
            }catch{}
         }
      }

      /// <summary>
      /// Reads only the built-in window; it is 0 when subscribers handle progress or no window is
      /// open.
      /// </summary>
      public double ProgressPercentage
      {
         get
         {
            double percentage=0;
            try
            {
               if(progressWindow!=null)
               {
                  percentage=progressWindow.Percentage;
               }
               else
               {
                  percentage=0;
               }
            }catch{}

            return(percentage);
         }

         set
         {
            try
            {
               if(progressWindowNotify!=null)
               {
                  progressWindowNotify(ProgressWindowAction.SetPercentage,"",value);
               }
               else
               {
                  if(!noUI)
                  {
                     LogMessage(9, "Progress window "+value.ToString()+" %");
                     progressWindow.Percentage=value;
                     progressWindow.Refresh();
                     DoEvents();
                  }
               }
            }catch{}
         }
      }

      /// <summary>
      /// Clearing the field makes the next OpenProgressWindow create a new window.
      /// </summary>
      public void CloseProgressWindow()
      {
         try
         {
            LogMessage(9, "Closing progress window");
            if(progressWindowNotify!=null)
            {
               progressWindowNotify(ProgressWindowAction.CloseWindow,"",0);
            }
            else
            {
               if(!noUI)
               {
                  if(progressWindow!=null)
                  {
                     progressWindow.Close();
                     progressWindow=null;
                  }
               }
            }
         }catch{}
      }

      /// <summary>
      /// A single field shared by all forms, so StartWaitCursor and StopWaitCursor must be paired;
      /// a second start before a stop overwrites the saved cursor.
      /// </summary>
      System.Windows.Forms.Cursor savedCursor;

      public void StartWaitCursor(System.Windows.Forms.Form frm)
		{
         try
         {
            savedCursor=frm.Cursor;
            frm.Cursor=Cursors.WaitCursor;
         }catch{}
      }

      public void StopWaitCursor(System.Windows.Forms.Form frm)
		{
         try
         {
            frm.Cursor=savedCursor;
         }catch{}
      }

      /// <summary>
      /// Shows the table in a modal form without checking NoUi.
      /// </summary>
      public void ShowDataTable(DataTable dt)
      {
         try
         {
            DataTableForm dataTableForm=new DataTableForm(dt);
            dataTableForm.ShowDialog();
         }catch{}
      }

      /// <summary>
      /// Routes to the shared Instance, not to this object. When there is an exception, the sender
      /// and any message are added as context; with neither an exception nor a message, nothing is
      /// reported.
      /// </summary>
      public void ExceptionHandler(object sender, DraneVo.ExceptionEventArgs e)
      {
         if(e.Exception != null)
         {
            if(e.Message == null)
               Instance.Error(e.Exception,  "Error in " + sender);
            else
               Instance.Error(e.Exception,  "Error in " + sender + " : " + e.Message);
         }
         else
         {
            if(e.Message!=null)
               Instance.Error("Error in " + sender + " : " + e.Message);
         }
      }

      /// <summary>
      /// Each address list is split on commas, and an empty string adds no recipients. Any failure,
      /// including a null argument, is logged at level 9 with the subject and is not rethrown.
      /// </summary>
      public void SendMail(string to,string cc,string bcc,string subject,string text)
      {
         try
         {
            string replyTo="";
            Smtp.SmtpClient smtpClient=new Smtp.SmtpClient("smtp.mail.example");
            Smtp.MailMessage msg=new Smtp.MailMessage();
            msg.From=new Smtp.MailAddress("admin@mail.example");
            if(to.Length>0)
            {
               string[] To=to.Split(new char[]{','});
               foreach(string address in To)
               {
                  msg.To.Add(address);
               }
            }
            
            if(cc.Length>0)
            {
               string[] CC=cc.Split(new char[]{','});
               foreach(string address in CC)
               {
                  msg.CC.Add(address);
               }
            }

            if(bcc.Length>0)
            {
               string[] BCC=bcc.Split(new char[]{','});
               foreach(string address in BCC)
               {
                  msg.Bcc.Add(address);
               }
            }
            if(replyTo.Length>0)
            {
               msg.ReplyTo=new Smtp.MailAddress(replyTo);
            }
            // Mail subjects cannot contain line breaks, so CR and LF become spaces.
            msg.Subject=subject.Replace('\r',' ').Replace('\n',' ');
            // The body is sent as HTML, so callers format text with markup.
            msg.IsBodyHtml=true;
            msg.Body=text;

            smtpClient.UseDefaultCredentials=false;
            smtpClient.Credentials=new System.Net.NetworkCredential("<smtp-user>","<smtp-password>");
            smtpClient.DeliveryMethod=System.Net.Mail.SmtpDeliveryMethod.Network;
            smtpClient.Send(msg);

         }catch(Exception e)
         {
            LogMessage(9,"Can not send mail ("+subject+") : "+e.Message);
         }
      }
   }
}
