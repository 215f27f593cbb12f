/*
 * Runs a model and view pair for a command, keeping one app, model and view in static fields per
 * closed generic type so that a non-modal window survives between command calls. GetApp creates
 * the model and calls Initialise only when no model exists, opens or reuses the view, and then
 * calls Process on the model. Finalise clears the model and view so the next call starts afresh,
 * and the model receives it as its OnFinalise callback. An AssemblyResolve handler is attached
 * during the call so that assemblies resolve through AssemblyResolver.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Brimeto.Ribbon.Utils;

using Brimeto.AuthAPI.View;
using Brimeto.AuthAPI;

namespace TordeLin
{
    public class NORRALINApp<T1, T2, T3>
        where T1 : T3, new()
        where T2 : ICMLView<T3>, new()
        where T3 : NORRALINModel
    {
        #region Properties

        private static NORRALINApp<T1, T2, T3> singleton;

        private static T1 model;

        private static T2 view;

        public Result Result { get; private set; }

        #endregion

        #region constructor

        internal NORRALINApp() { }

        public static NORRALINApp<T1, T2, T3> GetApp(ExternalCommandData commandData, ref string message, ElementSet elements, LeaseManager AppInfo)
        {
            //subscribing to assembly resolve method
            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;

            //Only create new instances if they don't exist or the view was closed
            if (singleton == null)
            {
                singleton = new NORRALINApp<T1, T2, T3>();
            }

            if (model == null)
            {
                model = new T1
                {
                    AppInfo = AppInfo,
                    OnFinalise = () => singleton.Finalise()
                };

                try
                {
                    // If Initialise throws, both statics are dropped before the rethrow, so the
                    // next call starts from scratch.
                    singleton.Result = model.Initialise(commandData, ref message, elements);
                }
                catch
                {
                    //save singleton ressources
                    model = null;
                    singleton = null;

                    throw;
                }

                // Any result other than Succeeded ends the run: Finalise clears state and the app
                // returns without showing a view.
                if (singleton.Result is not Result.Succeeded) 
                {
                    singleton.Finalise();
                    return singleton;
                }

                new RequestHandler(model);
                // A fresh model always gets a new view, even while an older window is still open.
                view = default(T2);
            }

            // An existing view is reused only while it is open, so calling the command again
            // brings back the same window for the same model.
            if (view == null || view.IsClosed)
            {
                view = new T2
                {
                    Model = model,
                    DataContext = model
                };
            }

            // A modal view blocks until closed; if it leaves ContinueExecution false, the result
            // becomes Cancelled and Process is never called.
            if (view.IsModal)
            {
                try
                {
                    view.ShowDialog();
                }
                catch
                {
                    singleton.Finalise();
                    throw;
                }

                if (!view.ContinueExecution)
                {
                    singleton.Result = Result.Cancelled;

                    singleton.Finalise();
                    
                    return singleton;
                }
            }
            else
            {
                // A non-modal view is shown, restored from minimised and focused, and its
                // ExecuteOnClick runs before Process.
                view.Show();

                //restore window if minimised
                RestoreWindow();

                view.ExecuteOnClick();
            }

            try
            {
                singleton.Result = model.Process(commandData, ref message, elements);
            }
            catch
            {
                //save application ressources
                model.Finalise();

                throw;
            }

            // Only modal runs finalise after Process; a non-modal model stays alive for later use
            // until its OnFinalise callback fires.
            if(view.IsModal)
            {
                //save application ressources
                model.Finalise();
            }

            AppDomain.CurrentDomain.AssemblyResolve -= ResolveAssembly;
            return singleton;
        }

        #endregion

        #region Clean up

        /// <summary>
        /// Finnish application model
        /// </summary>
        /// <returns>The current result</returns>
        public Result Finalise()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= ResolveAssembly;
            // Clears the model and view but keeps the singleton, so Result stays readable and the
            // next GetApp builds a new model and view.
            if (model != null) model = default(T1);
            view = default(T2);

            return Result;
        }

        #endregion

        #region Assembly resolve override
        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            return Brimeto.AuthAPI.AssemblyResolver.ResolveBrimetoAssembly(args);
        }
        #endregion


        #region pseudo visibility
        private static void RestoreWindow()
        {
            if (view.WindowState == WindowState.Minimized)
            {
                view.WindowState = System.Windows.WindowState.Normal;
            }
            view.Focus();
        } 
        #endregion
    }
}
