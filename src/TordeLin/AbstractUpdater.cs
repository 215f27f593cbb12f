/*
 * Base for Revit dynamic model updaters that run only under a valid lease. Setup registers the
 * instance with UpdaterRegistry and adds a trigger for every filter and change type pair in
 * Changes. It is called after construction and returns the same instance for chaining. On the
 * first Execute a license check window is shown modally on the WPF dispatcher. After that,
 * DoExecute runs only while the lease allows use.
 */
using Autodesk.Revit.DB;
using Brimeto.AuthAPI;
using Brimeto.AuthAPI.View;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using System;

namespace TordeLin
{
    ///<summary>
    ///Represents an updater that is authenticated using NORRALIN.Auth
    ///</summary>
    public abstract class AbstractUpdater : IUpdater
    {
        #region Properties
        /// <summary>
        /// Pairs one element filter with the change types that trigger the updater for it.
        /// </summary>
        public class Change
        {
            public ElementFilter Filter { get; set; }
            public ChangeType[] ChangeTypes { get; set; }
        }


        public abstract Guid Guid { get; }

        public abstract void DoExecute(UpdaterData data);

        public AddInId AddInId { get; private set; }

        /// <summary>
        /// Rebuilt on each access from AddInId and the subclass Guid.
        /// </summary>
        public UpdaterId UpdaterId { get => new UpdaterId(AddInId, Guid); }

        public ChangePriority ChangePriority { get; private set; }

        public string NotLoadedInformation { get; private set; } = null;

        public IList<Change> Changes { get; private set; }

        public bool IsOptional { get; private set; }

        public bool LicenseChecked { get; private set; }

        public LeaseManager AppInfo { get; private set; }

        #endregion

        #region logging
        internal AbstractUpdater() { }

        public AbstractUpdater(LeaseManager appInfo, AddInId addInId, ChangePriority changePriority, IList<Change> changes, bool isOptional = true, string notLoadedInformation = null)
        {
            AppInfo = appInfo;
            AddInId = addInId;
            ChangePriority = changePriority;
            Changes = changes;
            NotLoadedInformation = notLoadedInformation;
            IsOptional = isOptional;
        }

        public AbstractUpdater Setup()
        {
            UpdaterRegistry.RegisterUpdater(this, IsOptional);

            foreach (var change in Changes)
            {
                // A Change with three change types adds three triggers that share one filter.
                foreach (var changetype in change.ChangeTypes)
                {
                    UpdaterRegistry.AddTrigger(UpdaterId, change.Filter, changetype);
                }
            }
            return this;
        }

        public void Execute(UpdaterData data)
        {
            if (!LicenseChecked)
            {
                // Invoke blocks until the dialog closes, so DoExecute cannot run while the check
                // window is open.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    LicenseCheckWindow licenseCheck = new LicenseCheckWindow()
                    {
                        DataContext = this
                    };

                    licenseCheck.ShowDialog();
                });
                
                // Set whatever the dialog's outcome, so the window appears at most once per
                // instance.
                LicenseChecked = true;
            }

            if (AppInfo.LeaseState.MayUse) DoExecute(data);
        }

        #endregion



        public string GetAdditionalInformation()
        {
            // A blank NotLoadedInformation falls back to the updater name.
            if (string.IsNullOrWhiteSpace(NotLoadedInformation)) return GetUpdaterName();
            else return NotLoadedInformation;
        }

        public Autodesk.Revit.DB.ChangePriority GetChangePriority()
        {
            return ChangePriority;
        }

        public UpdaterId GetUpdaterId()
        {
            return UpdaterId;
        }

        public string GetUpdaterName()
        {
            // Underscores in the type name become readable text: Pipe__Auto_Size yields "Pipe:
            // Auto Size".
            return GetType().Name.Replace("__", ": ").Replace("_", " ");
        }
    }
}
