/*
 * Maps two database tables to change-tracked entity classes: ProjectCustomField, a row linking a
 * project to a custom field with a sort order and default value, and Appliance, a standalone row
 * with no associations. Every property setter follows the same pattern: it does nothing when the
 * value is unchanged, otherwise it raises PropertyChanging, writes the backing field, then raises
 * PropertyChanged with the property name. LINQ to SQL uses these notifications for change
 * tracking. In ProjectCustomField, the foreign-key ids and the Project and CustomField
 * associations are kept consistent, and each side's ProjectCustomFields collection is updated.
 * Both classes are DataContract types, so OnDeserializing repeats the constructor's
 * initialization, because deserialization bypasses constructors.
 */
#pragma warning disable 1591

namespace VelmeDor.SPiDER.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Only DataMember-marked members are serialized, so the Project and CustomField associations
	/// never travel with the object; only ProjectId and CustomFieldId do. A receiver must re-attach
	/// or reload the related entities.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="[dbo].[PROJECT_CUSTOM_FIELD]")]
	[DataContract]
	public class ProjectCustomField : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single args object with an empty property name is shared by all SendPropertyChanging
		/// calls. Listeners learn only that the entity is about to change, not which property, and
		/// the setters allocate nothing for this event.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _RowId;
		
		private System.Guid _ProjectId;
		
		private System.Guid _CustomFieldId;
		
		private int _SortOrder;
		
		private string _DefaultValue;
		
		private int _RowVersion;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _CreatedTime;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.DateTime> _ModifiedTime;
		
		/// <summary>
		/// Holds the related Project, loaded lazily or assigned by code; HasLoadedOrAssignedValue
		/// on this reference decides whether ProjectId may still be set directly.
		/// </summary>
		private EntityRef<Project> _Project;
		
		private EntityRef<CustomField> _CustomField;
		
    public ProjectCustomField()
    {
      // Initialize is shared with OnDeserializing, so any setup added there applies to both new
      // and deserialized objects.
      this.Initialize();
    }
		/// <summary>
		/// Primary key of the row; LINQ to SQL identifies the entity by this value, so changing it
		/// on an attached entity makes it look like a different row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RowId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true, Name="[ROW_ID]")]
    [DataMember(Order=1)]
    public System.Guid RowId
		{
			get
			{
				return this._RowId;
			}
			set
			{
				// The early equality check means reassigning the current value raises no events
				// and leaves the entity unmodified in change tracking.
				if ((this._RowId != value))
				{
					// PropertyChanging must fire before the field is written, so a tracker that
					// snapshots the entity on this event still sees the old value.
					this.SendPropertyChanging();
					this._RowId = value;
					this.SendPropertyChanged("RowId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProjectId", DbType="UniqueIdentifier NOT NULL", Name="[PROJECT_ID]")]
    [DataMember(Order=2)]
    public System.Guid ProjectId
		{
			get
			{
				return this._ProjectId;
			}
			set
			{
				if ((this._ProjectId != value))
				{
					// Once the Project reference has been loaded or assigned, the id must follow
					// the entity, so a direct id change throws. For example, after Project = p,
					// ProjectId equals p.RowId, and assigning any other Guid throws; change the
					// Project property instead.
					if (this._Project.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProjectId = value;
					this.SendPropertyChanged("ProjectId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomFieldId", DbType="UniqueIdentifier NOT NULL", Name="[CUSTOM_FIELD_ID]")]
    [DataMember(Order=3)]
    public System.Guid CustomFieldId
		{
			get
			{
				return this._CustomFieldId;
			}
			set
			{
				if ((this._CustomFieldId != value))
				{
					// Same guard as ProjectId: once CustomField is loaded or assigned,
					// CustomFieldId can only change through the CustomField property.
					if (this._CustomField.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CustomFieldId = value;
					this.SendPropertyChanged("CustomFieldId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SortOrder", DbType="Int NOT NULL", Name="[SORT_ORDER]")]
    [DataMember(Order=4)]
    public int SortOrder
		{
			get
			{
				return this._SortOrder;
			}
			set
			{
				if ((this._SortOrder != value))
				{
					this.SendPropertyChanging();
					this._SortOrder = value;
					this.SendPropertyChanged("SortOrder");
				}
			}
		}
		
		/// <summary>
		/// The column is NOT NULL with CanBeNull=false, but the setter itself does not reject null.
		/// String != compares contents, so assigning an equal string raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultValue", DbType="NVarChar(255) NOT NULL", CanBeNull=false, Name="[DEFAULT_VALUE]")]
    [DataMember(Order=5)]
    public string DefaultValue
		{
			get
			{
				return this._DefaultValue;
			}
			set
			{
				if ((this._DefaultValue != value))
				{
					this.SendPropertyChanging();
					this._DefaultValue = value;
					this.SendPropertyChanged("DefaultValue");
				}
			}
		}
		
		/// <summary>
		/// No column here sets UpdateCheck or IsVersion, so LINQ to SQL's default applies. Every
		/// column, including this one, is compared against its original value when an update or
		/// delete is issued.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RowVersion", DbType="Int NOT NULL", Name="[ROW_VERSION]")]
    [DataMember(Order=6)]
    public int RowVersion
		{
			get
			{
				return this._RowVersion;
			}
			set
			{
				if ((this._RowVersion != value))
				{
					this.SendPropertyChanging();
					this._RowVersion = value;
					this.SendPropertyChanged("RowVersion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL", Name="[CREATED_BY]")]
    [DataMember(Order=7)]
    public System.Guid CreatedBy
		{
			get
			{
				return this._CreatedBy;
			}
			set
			{
				if ((this._CreatedBy != value))
				{
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedTime", DbType="DateTime2(7) NOT NULL", Name="[CREATED_TIME]")]
    [DataMember(Order=8)]
    public System.DateTime CreatedTime
		{
			get
			{
				return this._CreatedTime;
			}
			set
			{
				if ((this._CreatedTime != value))
				{
					this.SendPropertyChanging();
					this._CreatedTime = value;
					this.SendPropertyChanged("CreatedTime");
				}
			}
		}
		
		/// <summary>
		/// The lifted != on Nullable treats null and any value as different, so a change from null
		/// to a Guid, or back, raises both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier NULL", Name="[MODIFIED_BY]")]
    [DataMember(Order=9)]
    public System.Nullable<System.Guid> ModifiedBy
		{
			get
			{
				return this._ModifiedBy;
			}
			set
			{
				if ((this._ModifiedBy != value))
				{
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", DbType="DateTime2(7) NULL", Name="[MODIFIED_TIME]")]
    [DataMember(Order=10)]
    public System.Nullable<System.DateTime> ModifiedTime
		{
			get
			{
				return this._ModifiedTime;
			}
			set
			{
				if ((this._ModifiedTime != value))
				{
					this.SendPropertyChanging();
					this._ModifiedTime = value;
					this.SendPropertyChanged("ModifiedTime");
				}
			}
		}
		
		/// <summary>
		/// ThisKey ProjectId is matched against Project.RowId. IsForeignKey marks this class as the
		/// child side that owns the key column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Project_ProjectCustomField", Storage="_Project", ThisKey="ProjectId", OtherKey="RowId", IsForeignKey=true)]
		public Project Project
		{
			get
			{
				return this._Project.Entity;
			}
			set
			{
				// Reading Entity on a deferred reference can trigger loading the project before
				// the comparison.
				Project previousValue = this._Project.Entity;
				// The second clause lets the first assignment through even when it equals the
				// current entity. For example, assigning null to a new object still records the
				// reference as assigned and sets ProjectId to Guid.Empty.
				if (((previousValue != value) 
							|| (this._Project.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removing this row from the old project's
						// collection. If that removal calls back into this setter with null,
						// previousValue already equals null, so the callback does nothing.
						this._Project.Entity = null;
						previousValue.ProjectCustomFields.Remove(this);
					}
					this._Project.Entity = value;
					if ((value != null))
					{
						// This row is added to the new project's collection first, and then the
						// key is copied into the field directly. Writing the field bypasses the
						// ProjectId setter, which would throw now that the reference is assigned
						// and would raise a separate change event.
						value.ProjectCustomFields.Add(this);
						this._ProjectId = value.RowId;
					}
					else
					{
						// Clearing the association resets the id to Guid.Empty rather than leaving
						// the old project's key behind.
						this._ProjectId = default(System.Guid);
					}
					this.SendPropertyChanged("Project");
				}
			}
		}
		
		/// <summary>
		/// Mirrors the Project association: CustomFieldId is matched against CustomField.RowId and
		/// kept in step by the setter below.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CustomField_ProjectCustomField", Storage="_CustomField", ThisKey="CustomFieldId", OtherKey="RowId", IsForeignKey=true)]
		public CustomField CustomField
		{
			get
			{
				return this._CustomField.Entity;
			}
			set
			{
				// Same order as the Project setter: detach from the old custom field's collection,
				// assign, attach to the new one, then copy or reset the key field.
				CustomField previousValue = this._CustomField.Entity;
				if (((previousValue != value) 
							|| (this._CustomField.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._CustomField.Entity = null;
						previousValue.ProjectCustomFields.Remove(this);
					}
					this._CustomField.Entity = value;
					if ((value != null))
					{
						value.ProjectCustomFields.Add(this);
						this._CustomFieldId = value.RowId;
					}
					else
					{
						this._CustomFieldId = default(System.Guid);
					}
					this.SendPropertyChanged("CustomField");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises the event only when a handler is attached, always passing the shared empty-name
		/// args.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, a new args object is created per call so listeners receive
		/// the specific property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
    /// <summary>
    /// Puts both references into their default state, with nothing loaded or assigned and no
    /// deferred source, so the id setters accept values until an entity is attached.
    /// </summary>
    private void Initialize()
    {
      this._Project = default(EntityRef<Project>);
      this._CustomField = default(EntityRef<CustomField>);
    }

    /// <summary>
    /// DataContract deserialization does not run constructors, so this hook, called before members
    /// are filled in, is the only place the EntityRef fields are reset on a deserialized object.
    /// </summary>
    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public void OnDeserializing(StreamingContext context)
    {
      this.Initialize();
    }
	}

	/// <summary>
	/// Maps [dbo].[APPLIANCE]. It has no associations, so the class holds only column properties
	/// and its Initialize has nothing to reset.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="[dbo].[APPLIANCE]")]
	[DataContract]
	public class Appliance : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _RowId;
		
		private string _Name;
		
		private string _Address;
		
		private int _UpdateInterval;
		
		private System.Nullable<System.DateTime> _LastUpdateTime;
		
		private System.Nullable<long> _DataVolumeBytesFree;
		
		private string _Status;
		
		/// <summary>
		/// Binary wraps a byte array for the VarBinary(MAX) column; a null value is allowed and
		/// maps to SQL NULL.
		/// </summary>
		private System.Data.Linq.Binary _PublicKey;
		
		/// <summary>
		/// Fixed Binary(20) column; the database pads or rejects values of other lengths, and this
		/// setter does not check the length.
		/// </summary>
		private System.Data.Linq.Binary _PublicKeyToken;
		
		private string _SerialNumber;
		
		private string _SoftwareVersion;
		
		private int _RowVersion;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _CreatedTime;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.DateTime> _ModifiedTime;
		
    public Appliance()
    {
      this.Initialize();
    }
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RowId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true, Name="[ROW_ID]")]
    [DataMember(Order=1)]
    public System.Guid RowId
		{
			get
			{
				return this._RowId;
			}
			set
			{
				if ((this._RowId != value))
				{
					this.SendPropertyChanging();
					this._RowId = value;
					this.SendPropertyChanged("RowId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(255) NOT NULL", CanBeNull=false, Name="[NAME]")]
    [DataMember(Order=2)]
    public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address", DbType="NVarChar(255) NOT NULL", CanBeNull=false, Name="[ADDRESS]")]
    [DataMember(Order=3)]
    public string Address
		{
			get
			{
				return this._Address;
			}
			set
			{
				if ((this._Address != value))
				{
					this.SendPropertyChanging();
					this._Address = value;
					this.SendPropertyChanged("Address");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UpdateInterval", DbType="Int NOT NULL", Name="[UPDATE_INTERVAL]")]
    [DataMember(Order=4)]
    public int UpdateInterval
		{
			get
			{
				return this._UpdateInterval;
			}
			set
			{
				if ((this._UpdateInterval != value))
				{
					this.SendPropertyChanging();
					this._UpdateInterval = value;
					this.SendPropertyChanged("UpdateInterval");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastUpdateTime", DbType="DateTime2(7) NULL", Name="[LAST_UPDATE_TIME]")]
    [DataMember(Order=5)]
    public System.Nullable<System.DateTime> LastUpdateTime
		{
			get
			{
				return this._LastUpdateTime;
			}
			set
			{
				if ((this._LastUpdateTime != value))
				{
					this.SendPropertyChanging();
					this._LastUpdateTime = value;
					this.SendPropertyChanged("LastUpdateTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataVolumeBytesFree", DbType="BigInt NULL", Name="[DATA_VOLUME_BYTES_FREE]")]
    [DataMember(Order=6)]
    public System.Nullable<long> DataVolumeBytesFree
		{
			get
			{
				return this._DataVolumeBytesFree;
			}
			set
			{
				if ((this._DataVolumeBytesFree != value))
				{
					this.SendPropertyChanging();
					this._DataVolumeBytesFree = value;
					this.SendPropertyChanged("DataVolumeBytesFree");
				}
			}
		}
		
		/// <summary>
		/// NVarChar(20) limits the stored text to 20 characters, but the setter enforces no length,
		/// so a longer value only fails when changes are submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Status", DbType="NVarChar(20) NOT NULL", CanBeNull=false, Name="[STATUS]")]
    [DataMember(Order=7)]
    public string Status
		{
			get
			{
				return this._Status;
			}
			set
			{
				if ((this._Status != value))
				{
					this.SendPropertyChanging();
					this._Status = value;
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PublicKey", DbType="VarBinary(MAX) NULL", Name="[PUBLIC_KEY]")]
    [DataMember(Order=8)]
    public System.Data.Linq.Binary PublicKey
		{
			get
			{
				return this._PublicKey;
			}
			set
			{
				if ((this._PublicKey != value))
				{
					this.SendPropertyChanging();
					this._PublicKey = value;
					this.SendPropertyChanged("PublicKey");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PublicKeyToken", DbType="Binary(20) NULL", Name="[PUBLIC_KEY_TOKEN]")]
    [DataMember(Order=9)]
    public System.Data.Linq.Binary PublicKeyToken
		{
			get
			{
				return this._PublicKeyToken;
			}
			set
			{
				if ((this._PublicKeyToken != value))
				{
					this.SendPropertyChanging();
					this._PublicKeyToken = value;
					this.SendPropertyChanged("PublicKeyToken");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SerialNumber", DbType="NVarChar(100) NULL", Name="[SERIAL_NUMBER]")]
    [DataMember(Order=10)]
    public string SerialNumber
		{
			get
			{
				return this._SerialNumber;
			}
			set
			{
				if ((this._SerialNumber != value))
				{
					this.SendPropertyChanging();
					this._SerialNumber = value;
					this.SendPropertyChanged("SerialNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SoftwareVersion", DbType="NVarChar(255) NULL", Name="[SOFTWARE_VERSION]")]
    [DataMember(Order=11)]
    public string SoftwareVersion
		{
			get
			{
				return this._SoftwareVersion;
			}
			set
			{
				if ((this._SoftwareVersion != value))
				{
					this.SendPropertyChanging();
					this._SoftwareVersion = value;
					this.SendPropertyChanged("SoftwareVersion");
				}
			}
		}
		
		/// <summary>
		/// No UpdateCheck is set here, so this column keeps the default check. It is compared on
		/// update and delete, while the four audit columns below opt out.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RowVersion", DbType="Int NOT NULL", Name="[ROW_VERSION]")]
    [DataMember(Order=12)]
    public int RowVersion
		{
			get
			{
				return this._RowVersion;
			}
			set
			{
				if ((this._RowVersion != value))
				{
					this.SendPropertyChanging();
					this._RowVersion = value;
					this.SendPropertyChanged("RowVersion");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this column out of the optimistic-concurrency comparison. A
		/// concurrent change to the audit fields alone does not cause a conflict on submit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL", Name="[CREATED_BY]", UpdateCheck=UpdateCheck.Never)]
    [DataMember(Order=13)]
    public System.Guid CreatedBy
		{
			get
			{
				return this._CreatedBy;
			}
			set
			{
				if ((this._CreatedBy != value))
				{
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedTime", DbType="DateTime2(7) NOT NULL", Name="[CREATED_TIME]", UpdateCheck=UpdateCheck.Never)]
    [DataMember(Order=14)]
    public System.DateTime CreatedTime
		{
			get
			{
				return this._CreatedTime;
			}
			set
			{
				if ((this._CreatedTime != value))
				{
					this.SendPropertyChanging();
					this._CreatedTime = value;
					this.SendPropertyChanged("CreatedTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier NULL", Name="[MODIFIED_BY]", UpdateCheck=UpdateCheck.Never)]
    [DataMember(Order=15)]
    public System.Nullable<System.Guid> ModifiedBy
		{
			get
			{
				return this._ModifiedBy;
			}
			set
			{
				if ((this._ModifiedBy != value))
				{
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", DbType="DateTime2(7) NULL", Name="[MODIFIED_TIME]", UpdateCheck=UpdateCheck.Never)]
    [DataMember(Order=16)]
    public System.Nullable<System.DateTime> ModifiedTime
		{
			get
			{
				return this._ModifiedTime;
			}
			set
			{
				if ((this._ModifiedTime != value))
				{
					this.SendPropertyChanging();
					this._ModifiedTime = value;
					this.SendPropertyChanged("ModifiedTime");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
    /// <summary>
    /// Empty, but kept so the constructor and OnDeserializing share one initialization point, as in
    /// ProjectCustomField.
    /// </summary>
    private void Initialize()
    {
    }

    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public void OnDeserializing(StreamingContext context)
    {
      // Runs before deserialized member values are assigned, so anything Initialize sets would be
      // overwritten by serialized data for the same members.
      this.Initialize();
    }
	}
}
#pragma warning restore 1591
