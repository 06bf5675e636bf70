// Stand-in for MvvmCross: the named command collection of a view model (MvvmCross.Commands).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public interface IMvxCommandCollection
    {
        ICommand this[string name] { get; }
    }

    public class MvxCommandCollectionBuilder
    {
        public IMvxCommandCollection BuildCollectionFor(object owner)
        {
            return new MvxCommandCollection(owner);
        }
    }

    /// <summary>
    /// "X" names the owner's public ICommand property XCommand (read when asked, so properties set
    /// after the collection was built are found), or else its public parameterless method XCommand,
    /// wrapped in a command.
    /// </summary>
    public class MvxCommandCollection : IMvxCommandCollection
    {
        private readonly object _owner;

        public MvxCommandCollection(object owner)
        {
            _owner = owner;
        }

        public ICommand this[string name]
        {
            get
            {
                var memberName = name + "Command";
                var property = _owner.GetType().GetProperty(memberName, BindingFlags.Instance | BindingFlags.Public);
                if (property != null && typeof(ICommand).IsAssignableFrom(property.PropertyType))
                {
                    return (ICommand)property.GetValue(_owner);
                }

                var method = _owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(m => m.Name == memberName && m.GetParameters().Length == 0);
                if (method == null)
                {
                    return null;
                }
                if (typeof(Task).IsAssignableFrom(method.ReturnType))
                {
                    return new MvxAsyncCommand(() => (Task)method.Invoke(_owner, null));
                }
                return new MvxCommand(() => method.Invoke(_owner, null));
            }
        }
    }
}
