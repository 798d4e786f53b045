/*
 * Holds one workflow run record (id, instance guid, type, message and time) and raises
 * PropertyChanged after each property assignment so subscribers learn of the change.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
namespace JalriMex.BPM.Engine
{
    public class WorkflowRunInfo : INotifyPropertyChanged
    {
        int _id;
        Guid _instanceId;
        String _type;
        String _message;
        DateTime _time;
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(String propertyName)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public int id
        {
            get { return _id; }
            // Raises the event on every assignment, even when the new value equals the old one;
            // the other setters do the same.
            set { _id = value; RaisePropertyChanged("id"); }
        }

        public Guid instanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; RaisePropertyChanged("instanceId"); }
        }

        public String type
        {
            get { return _type; }
            set { _type = value; RaisePropertyChanged("type"); }
        }
        public String message
        {
            get { return _message; }
            set { _message = value; RaisePropertyChanged("message"); }
        }
        public DateTime time
        {
            get { return _time; }
            set { _time = value; RaisePropertyChanged("time"); }
        }
    }

}
