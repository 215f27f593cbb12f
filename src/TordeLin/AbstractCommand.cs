/*
 * Base for Revit external commands that check a lease before running an app built from model type
 * T1 and view type T2. The constructor gets the LeaseManager from the subclass's GetAppInfo and
 * stores its version as a product setting. Execute checks the license and returns Failed when the
 * lease does not allow use. Otherwise it localises the app, runs the PreExecute hook and delegates
 * to NORRALINApp.GetApp, returning that app's Result.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Brimeto.AuthAPI;
using Brimeto.AuthAPI.UserStatus;
using Brimeto.AuthAPI.View;
using Brimeto.Ribbon.Utils;
using TordeLin.OwnACCL;
using System;
using System.ComponentModel;
using System.Windows;

namespace TordeLin
{
    ///<summary>
    ///Represents a command that is authenticated using NORRALIN.Auth
    ///</summary>
    public abstract class AbstractCommand<T1, T2, T3> : IExternalCommand, INotifyPropertyChanged
        where T1 : T3, new()
        where T2 : ICMLView<T3>, new()
        where T3 : NORRALINModel
    {
        #region Properties

        private LeaseManager AppInfo;

        #endregion



        #region constructor
        public abstract LeaseManager GetAppInfo();
        public AbstractCommand()
        {
            // GetAppInfo is called from the base constructor, so an override runs before the
            // subclass constructor body has run.
            AppInfo = GetAppInfo();
            var settings = AppInfo.Settings;
            settings.SetProductSetting("Version", AppInfo.Version);
        }
        #endregion

        #region execute command

        public virtual void PreExecute(ExternalCommandData commandData, ref string message, ElementSet elements) { }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                CheckLicenses();
                // IsAuthorised is also false when the lease state is missing; message is left
                // unchanged.
                if (!IsAuthorised) return Result.Failed;

                commandData.Application.LocaliseApp();

                PreExecute(commandData, ref message, elements);

                return GetApp(commandData, ref message, elements).Result;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // A user cancel in Revit maps to Cancelled; any other exception is shown through
                // ReporterDialog and reported as Failed.
                return Result.Cancelled;
            }
            catch (Exception ex)
            {
                ReporterDialog.ReportException(ex);
                return Result.Failed;
            }
        }

        public NORRALINApp<T1, T2, T3> GetApp(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return NORRALINApp<T1, T2, T3>.GetApp(commandData, ref message, elements, AppInfo);
        }

        #endregion

        #region check time
        private void CheckLicenses()
        {
            // Blocks the Revit thread until the asynchronous license check completes; its
            // exceptions reach the handlers in Execute.
            AppInfo.CheckLicense().GetAwaiter().GetResult();
        }






        #endregion

        #region additional


        private void GetDocumentation(object sender = null)
        {
            // The documentation path is relative and built from the app name: a Name of X gives
            // "/en/X/docs/".
            Status.OpenUrl(string.Format("/en/{0}/docs/", AppInfo.Name));
        } 

        #endregion

        #region license info

        public bool IsAuthorised { get => AppInfo?.LeaseState != null && AppInfo.LeaseState.MayUse; }
        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // take a copy to prevent thread issues
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        #endregion
    }
}

namespace TordeLin
{
    ///<summary>
    ///Represents a command whose view is bound to its own model type
    ///</summary>
    public abstract class AbstractCommand<T1, T2> : AbstractCommand<T1, T2, T1>
        where T1 : NORRALINModel, new()
        where T2 : ICMLView<T1>, new()
    {
    }
}
