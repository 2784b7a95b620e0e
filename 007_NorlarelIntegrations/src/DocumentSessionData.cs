/*
 * Per-document session state: server status and server file, the pending operation with a change
 * event, register options, and the flags that decide ShouldBeSaved.
 */
using Norlarel.Client;

namespace Norlarel.Integrations
{
	public class DocumentSessionData : IDocumentSessionData
	{
		public DocumentSessionData()
		{
			// Defaults: NotDetermined, no operation, and Register as the register option.
			ServerStatus = ServerStatus.NotDetermined;

			_operation = Operation.None;
			RegisterOption = RegisterOption.Register;
		}

		public FileFromServer FileFromServer { get; set; }

		public ServerStatus ServerStatus { get; set; }
				
		/// <summary>
		/// Assigning the current value does nothing; otherwise the new value is stored before
		/// OnOperationChanged is raised with the previous one, so handlers read the new value from
		/// the sender.
		/// </summary>
		public Operation Operation
		{
			get { return _operation; }
			set
			{
				if (_operation == value)
				{
					return;
				}

				var previousOperation = _operation;

				_operation = value;

				if (OnOperationChanged == null)
				{
					return;
				}

				OnOperationChanged(this, new OperationChangedEventArgs(previousOperation));
			}
		}

		public event OperationChangedEventHandler OnOperationChanged;

		/// <summary>
		/// Treats Operation as bit flags: true only when every bit of CheckinKeepCheckedOut is set.
		/// </summary>
		public bool KeepCheckedOut
		{
			get { return (Operation & Operation.CheckinKeepCheckedOut) == Operation.CheckinKeepCheckedOut; }
		}

		public RegisterOption RegisterOption { get; set; }

		public bool ForceNew { get; set; }
		public bool RegisteredExisting { get; set; }

		public bool PropertiesUpdated { get; set; }

		public bool Renamed { get; set; }

		/// <summary>
		/// Order matters: RegisteredExisting blocks saving even after a rename, a rename forces
		/// saving, and otherwise updated properties count unless the status is Deleted.
		/// </summary>
		public bool ShouldBeSaved
		{
			get
			{
				if (RegisteredExisting)
				{
					return false;
				}

				if (Renamed)
				{
					return true;
				}

				return PropertiesUpdated && ServerStatus != ServerStatus.Deleted;
			}
		}

		private Operation _operation;
	}
}
