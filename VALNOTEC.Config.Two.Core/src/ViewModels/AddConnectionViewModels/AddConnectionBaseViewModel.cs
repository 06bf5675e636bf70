/*
 * Base dialog view model for adding or editing a connection: it keeps one list of form fields,
 * shows or hides them by the selected connection kind, and closes with the connection it built.
 * Prepare takes either a ConnectionType (add mode) or an existing IConnection (edit mode) and sets
 * a kind flag. Setting a flag true clears every field and the other flag, then calls SetupControls
 * for that kind. Each field's state change raises CanAdd, which is false while any visible field
 * fails validation. Derived classes fill the port lists through SetPortComboBoxCollection and can
 * extend the reset and the add command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.Connection;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Models;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Core.ViewModels.AddConnectionViewModels
{
    public abstract class AddConnectionBaseViewModel : BaseDialogViewModel<object, ConnectionBase>, IAddConnectionViewModel
    {
        protected const string DefaultAnalyzerName = "primary";
        private IList<ListItemModel> _connectionDefinitionGroup;
        public IList<ListItemModel> ConnectionDefinitionGroup
        {
            get => _connectionDefinitionGroup;
            set => SetProperty(ref _connectionDefinitionGroup, value);
        }

        /// <summary>
        /// Hidden fields are skipped, so an empty IP does not block adding while a port-based kind
        /// is selected.
        /// </summary>
        public bool CanAdd => !_connectionDefinitionGroup.Any(e => e.IsVisible && !e.Validates);

        /// <summary>
        /// This field is required for every kind: SetupControls never hides it, and it accepts any
        /// non-empty text.
        /// </summary>
        protected readonly TextListItemModel Name =
            new TextListItemModel(100)
            {
                Text = Resource.Name,
                Hint = Resource.EnterName,
                IsVisible = true,
                ValueRegexAction = e => !string.IsNullOrEmpty(e)
            };

        public readonly ComboBoxListItemModel Ports = new ComboBoxListItemModel
        {
            Text = Resource.Port,
            IsVisible = true,
            EmptyListText = Resource.NoPorts
        };

        public readonly ComboBoxListItemModel InformationPorts = new ComboBoxListItemModel
        {
            Text = Resource.InformationPort,
            Info = Resource.DeviceState,
            EmptyListText = Resource.NoPorts,
            IsVisible = true,
        };

        /// <summary>
        /// The three GPRS fields are shown only for the OSM server kind, and each accepts any
        /// non-empty text, so the port is not checked to be numeric.
        /// </summary>
        protected readonly TextListItemModel GprsIp =
            new TextListItemModel(64)
            {
                Text = Resource.Ip,
                Hint = Resource.AddressIPHint,
                IsVisible = true,
                ValueRegexAction = e => !string.IsNullOrEmpty(e)
            };

        protected readonly TextListItemModel GprsPort =
            new TextListItemModel(16)
            {
                Text = Resource.Port,
                Hint = Resource.PortNumberHint,
                IsVisible = true,
                ValueRegexAction = e => !string.IsNullOrEmpty(e)
            };

        protected readonly TextListItemModel GprsAnalyzerName =
            new TextListItemModel(32)
            {
                Text = Resource.AnalyzerName,
                Hint = Resource.AnalyzerNameHint,
                IsVisible = true,
                ValueRegexAction = e => !string.IsNullOrEmpty(e)
            };

        private bool _isOsmServer;
        /// <summary>
        /// Setting true first calls ResetAllButtons, which sets this property to false and so runs
        /// only the else branch, not the reset again. The flag is then set and the controls are
        /// reconfigured. Setting false only clears the flag.
        /// </summary>
        public bool IsOsmServer
        {
            get => _isOsmServer;
            set
            {
                if (value)
                {
                    ResetAllButtons();

                    SetProperty(ref _isOsmServer, true);
                    OnOsmServerSelected();
                }
                else
                {
                    SetProperty(ref _isOsmServer, false);
                }
            }
        }

        /// <summary>
        /// Set by Prepare: null in add mode, the passed connection in edit mode.
        /// </summary>
        protected IConnection EditingConnection;

        /// <summary>
        /// Builds the field list, then subscribes to each field's state change so that bindings
        /// re-read CanAdd.
        /// </summary>
        protected AddConnectionBaseViewModel()
        {
            InitializeGroups();
            AddActions();
        }

        /// <summary>
        /// A ConnectionType selects a kind only for MiniProg and OsmServer; any other value leaves
        /// both flags unset. An IConnection gives edit mode, and only an OsmConnection fills the
        /// form; any other connection just gets the edit title.
        /// </summary>
        public override void Prepare(object obj)
        {
            switch (obj)
            {
                case ConnectionType connectionType:
                    EditingConnection = null;
                    Title = Resource.AddConnection;
                    switch (connectionType)
                    {
                        case ConnectionType.MiniProg:
                            IsMiniProg = true;
                            break;
                        case ConnectionType.OsmServer:
                            IsOsmServer = true;
                            break;
                    }
                    break;

                case IConnection connection:
                    EditingConnection = connection;
                    Title = Resource.EditConnection;

                    switch (connection)
                    {
                        case OsmConnection osmConnection:
                            // This must come before the assignments below, because setting the
                            // flag true empties every field.
                            IsOsmServer = true;
                            GprsIp.Value = osmConnection.IP;
                            GprsAnalyzerName.Value = osmConnection.AnalyzerName;
                            GprsPort.Value = osmConnection.Port;
                            Name.Value = osmConnection.Name;
                            break;
                    }
                    break;
            }
        }

        private bool _isMiniProg;
        public bool IsMiniProg
        {
            get => _isMiniProg;
            set
            {
                if (value)
                {
                    ResetAllButtons();

                    SetProperty(ref _isMiniProg, true);
                    OnMiniProgSelected();
                }
                else
                {
                    SetProperty(ref _isMiniProg, false);
                }
            }
        }

        /// <summary>
        /// Only the OSM kind builds a connection here, from the current field values; for any other
        /// kind the dialog closes with null unless an override builds one.
        /// </summary>
        public virtual async void AddConnectionCommand()
        {
            ConnectionBase resultConnection = null;

            if (IsOsmServer)
            {
                resultConnection = new OsmConnection
                                   {
                                       AnalyzerName = GprsAnalyzerName.Value,
                                       IP = GprsIp.Value,
                                       Port = GprsPort.Value,
                                       Name = Name.Value
                                   };
            }

            await CloseCommand(resultConnection);
        }

        /// <summary>
        /// Clears the four text fields and both flags; the port combo box selections are not
        /// touched.
        /// </summary>
        protected virtual void ResetAllButtons()
        {
            Name.Value = string.Empty;

            GprsIp.Value = string.Empty;
            GprsPort.Value = string.Empty;
            GprsAnalyzerName.Value = string.Empty;

            IsOsmServer = false;
            IsMiniProg = false;
        }

        /// <summary>
        /// InformationPorts visibility is set together with Ports and then overwritten below.
        /// MiniProg shows Ports labeled Port and hides InformationPorts. SpProg shows both, with
        /// Ports labeled ConfigurationPort. OsmServer hides both port fields and shows the three
        /// GPRS fields.
        /// </summary>
        protected void SetupControls(ConnectionType connectionType)
        {
            var isOsmServer = connectionType == ConnectionType.OsmServer;

            InformationPorts.IsVisible = !isOsmServer;
            Ports.IsVisible = !isOsmServer;

            if (Ports.IsVisible)
            {
                Ports.Text = connectionType == ConnectionType.SpProg
                    ? Resource.ConfigurationPort
                    : Resource.Port;
                SetPortComboBoxCollection(Ports);
            }

            InformationPorts.IsVisible = connectionType == ConnectionType.SpProg;

            if (InformationPorts.IsVisible)
            {
                SetPortComboBoxCollection(InformationPorts);
            }

            GprsIp.IsVisible = isOsmServer;
            GprsPort.IsVisible = isOsmServer;
            GprsAnalyzerName.IsVisible = isOsmServer;

            // The list instance does not change, so bindings are told explicitly to re-read the
            // group after visibility changes.
            RaisePropertyChanged(() => ConnectionDefinitionGroup);
        }

        /// <summary>
        /// Hook for derived classes to fill a port combo box; it is called only for port fields
        /// that are visible, and it does nothing here.
        /// </summary>
        protected virtual void SetPortComboBoxCollection(ComboBoxListItemModel ports)
        {
        }

        /// <summary>
        /// These are the same field instances that SetupControls toggles and that CanAdd checks.
        /// </summary>
        private void InitializeGroups()
        {
            ConnectionDefinitionGroup = new List<ListItemModel>
            {
                Name,
                Ports,
                InformationPorts,
                GprsIp,
                GprsPort,
                GprsAnalyzerName,
            };
        }

        private void AddActions()
        {
            Name.ChangeStateAction += () => RaisePropertyChanged(() => CanAdd);
            Ports.ChangeStateAction += () => RaisePropertyChanged(() => CanAdd);
            InformationPorts.ChangeStateAction += () => RaisePropertyChanged(() => CanAdd);

            GprsIp.ChangeStateAction += () => RaisePropertyChanged(() => CanAdd);
            GprsPort.ChangeStateAction += () => RaisePropertyChanged(() => CanAdd);
            GprsAnalyzerName.ChangeStateAction += () => RaisePropertyChanged(() => CanAdd);
        }

        /// <summary>
        /// The kind-button commands only set the flag; its setter does the reset and the control
        /// setup.
        /// </summary>
        public void OsmServerSelectedCommand()
        {
            IsOsmServer = true;
        }

        private void OnOsmServerSelected()
        {
            SetupControls(ConnectionType.OsmServer);
        }

        public void MiniProgSelectedCommand()
        {
            IsMiniProg = true;
        }

        private void OnMiniProgSelected()
        {
            SetupControls(ConnectionType.MiniProg);
        }
    }
}
