/*
 * Base class for connection models: each instance gets a new Guid as its Id, subclasses set Type,
 * and IsSelected raises change notifications. Two connections are equal when their group ids and
 * Ids match.
 */
using Application.Core.Interfaces;
using System;

namespace Application.Core.Models
{
    public abstract class ConnectionBase : MvvmCross.ViewModels.MvxNotifyPropertyChanged, IGroupedModel, IConnection, ICloneable
    {
        protected ConnectionBase()
        {
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        public Domain.Connection.ConnectionType Type { get; protected set; }

        public string Name { get; set; }

        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            // SetProperty raises PropertyChanged only when the value actually changes.
            set { SetProperty(ref _isSelected, value); }
        }

        public ModelGroup Group { get; set; }

        /// <summary>
        /// Compares Group.GroupId and Id, so both objects need a non-null Group. Any other type
        /// falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            var model = obj as ConnectionBase;
            if (model != null)
            {
                return Group.GroupId == model.Group.GroupId && Id == model.Id;
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public abstract object Clone();
    }
}
