/*
 * Maps one row of the INSPECTION table to an object that LINQ to SQL can track and that
 * DataContractSerializer can serialize. Each column setter raises PropertyChanging and
 * PropertyChanged around the store, and only when the value really changes. The three child
 * collections are EntitySets whose attach and detach callbacks set the child's Inspection
 * reference, so parent and child stay in step whichever side is edited. A serializing flag, set
 * and cleared by the serialization hooks, makes collections that were never loaded read as null
 * while the object is being written out.
 */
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
	/// Only members marked DataMember are serialized, so the DataStore association is left out of
	/// the serialized form.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="[dbo].[INSPECTION]")]
	[DataContractAttribute()]
	public class Inspection : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance is used for every change notification; its empty property name does
		/// not say which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _RowId;
		
		private System.Guid _ProjectId;
		
		private System.Guid _DataStoreId;
		
		private System.Guid _AssetId;
		
		private string _FilePath;
		
		private long _FileSize;
		
		private string _ExternalId;
		
		private System.DateTime _RecordingStartTime;
		
		private System.DateTime _RecordingFinishTime;
		
		private System.Data.Linq.Binary _ScannerPublicKeyToken;
		
		private System.Data.Linq.Binary _AppliancePublicKeyToken;
		
		private string _Status;
		
		private int _RowVersion;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _CreatedTime;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.DateTime> _ModifiedTime;
		
		private EntitySet<InspectionCustomField> _InspectionCustomFields;
		
		private EntitySet<PointAnnotation> _PointAnnotations;
		
		private EntitySet<LinearAnnotation> _LinearAnnotations;
		
		/// <summary>
		/// Holds the parent DataStore once it is loaded or assigned; its HasLoadedOrAssignedValue
		/// flag decides whether DataStoreId may still be set directly.
		/// </summary>
		private EntityRef<DataStore> _DataStore;

		/// <summary>
		/// True only between OnSerializing and OnSerialized; the collection getters read it.
		/// </summary>
		private bool serializing;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Inspection"/> class.
		/// </summary>
		public Inspection()
		{
			// Initialize must run before any collection getter or setter is used, because the
			// EntitySet fields start out null.
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[ROW_ID]", Storage="_RowId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		[DataMemberAttribute(Order = 1)]
		public System.Guid RowId
		{
			get
			{
				return this._RowId;
			}
			set
			{
				// Setting the same value twice raises no events. For example, FileSize 1024 set to
				// 1024 does nothing, while 1024 set to 2048 raises Changing, stores the new value,
				// then raises Changed with "FileSize".
				if ((this._RowId != value))
				{
					this.SendPropertyChanging();
					this._RowId = value;
					this.SendPropertyChanged("RowId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[PROJECT_ID]", Storage="_ProjectId", DbType="UniqueIdentifier NOT NULL")]
		[DataMemberAttribute(Order = 2)]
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
					this.SendPropertyChanging();
					this._ProjectId = value;
					this.SendPropertyChanged("ProjectId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[DATA_STORE_ID]", Storage="_DataStoreId", DbType="UniqueIdentifier NOT NULL")]
		[DataMemberAttribute(Order = 3)]
		public System.Guid DataStoreId
		{
			get
			{
				return this._DataStoreId;
			}
			set
			{
				if ((this._DataStoreId != value))
				{
					// Once a DataStore object has been loaded or assigned, the key can only change
					// through the DataStore property, which keeps the reference and the key in
					// step; a direct set throws instead.
					if (this._DataStore.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DataStoreId = value;
					this.SendPropertyChanged("DataStoreId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[ASSET_ID]", Storage="_AssetId", DbType="UniqueIdentifier NOT NULL")]
		[DataMemberAttribute(Order = 4)]
		public System.Guid AssetId
		{
			get
			{
				return this._AssetId;
			}
			set
			{
				if ((this._AssetId != value))
				{
					this.SendPropertyChanging();
					this._AssetId = value;
					this.SendPropertyChanged("AssetId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[FILE_PATH]", Storage="_FilePath", DbType="NVarChar(260) NULL")]
		[DataMemberAttribute(Order = 5)]
		public string FilePath
		{
			get
			{
				return this._FilePath;
			}
			set
			{
				if ((this._FilePath != value))
				{
					this.SendPropertyChanging();
					this._FilePath = value;
					this.SendPropertyChanged("FilePath");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[FILE_SIZE]", Storage="_FileSize", DbType="BigInt NOT NULL")]
		[DataMemberAttribute(Order = 6)]
		public long FileSize
		{
			get
			{
				return this._FileSize;
			}
			set
			{
				if ((this._FileSize != value))
				{
					this.SendPropertyChanging();
					this._FileSize = value;
					this.SendPropertyChanged("FileSize");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[EXTERNAL_ID]", Storage="_ExternalId", DbType="NVarChar(255) NULL")]
		[DataMemberAttribute(Order = 7)]
		public string ExternalId
		{
			get
			{
				return this._ExternalId;
			}
			set
			{
				if ((this._ExternalId != value))
				{
					this.SendPropertyChanging();
					this._ExternalId = value;
					this.SendPropertyChanged("ExternalId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[RECORDING_START_TIME]", Storage="_RecordingStartTime", DbType="DateTime2(7) NOT NULL")]
		[DataMemberAttribute(Order = 8)]
		public System.DateTime RecordingStartTime
		{
			get
			{
				return this._RecordingStartTime;
			}
			set
			{
				if ((this._RecordingStartTime != value))
				{
					this.SendPropertyChanging();
					this._RecordingStartTime = value;
					this.SendPropertyChanged("RecordingStartTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[RECORDING_FINISH_TIME]", Storage="_RecordingFinishTime", DbType="DateTime2(7) NOT NULL")]
		[DataMemberAttribute(Order = 9)]
		public System.DateTime RecordingFinishTime
		{
			get
			{
				return this._RecordingFinishTime;
			}
			set
			{
				if ((this._RecordingFinishTime != value))
				{
					this.SendPropertyChanging();
					this._RecordingFinishTime = value;
					this.SendPropertyChanged("RecordingFinishTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[SCANNER_PUBLIC_KEY_TOKEN]", Storage="_ScannerPublicKeyToken", DbType="Binary(20) NULL")]
		[DataMemberAttribute(Order = 10)]
		public System.Data.Linq.Binary ScannerPublicKeyToken
		{
			get
			{
				return this._ScannerPublicKeyToken;
			}
			set
			{
				if ((this._ScannerPublicKeyToken != value))
				{
					this.SendPropertyChanging();
					this._ScannerPublicKeyToken = value;
					this.SendPropertyChanged("ScannerPublicKeyToken");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[APPLIANCE_PUBLIC_KEY_TOKEN]", Storage="_AppliancePublicKeyToken", DbType="Binary(20) NULL")]
		[DataMemberAttribute(Order = 11)]
		public System.Data.Linq.Binary AppliancePublicKeyToken
		{
			get
			{
				return this._AppliancePublicKeyToken;
			}
			set
			{
				if ((this._AppliancePublicKeyToken != value))
				{
					this.SendPropertyChanging();
					this._AppliancePublicKeyToken = value;
					this.SendPropertyChanged("AppliancePublicKeyToken");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[STATUS]", Storage="_Status", DbType="NVarChar(20) NOT NULL", CanBeNull=false)]
		[DataMemberAttribute(Order = 12)]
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
		
		/// <summary>
		/// A plain int column that is not marked IsVersion, so this mapping never increments it or
		/// uses it for conflict checks.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[ROW_VERSION]", Storage="_RowVersion", DbType="Int NOT NULL")]
		[DataMemberAttribute(Order = 13)]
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
		/// UpdateCheck.Never keeps this column, and the other audit columns below, out of the
		/// optimistic concurrency check that LINQ to SQL runs on update and delete.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[CREATED_BY]", Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMemberAttribute(Order = 14)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[CREATED_TIME]", Storage="_CreatedTime", DbType="DateTime2(7) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMemberAttribute(Order = 15)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[MODIFIED_BY]", Storage="_ModifiedBy", DbType="UniqueIdentifier NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMemberAttribute(Order = 16)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[MODIFIED_TIME]", Storage="_ModifiedTime", DbType="DateTime2(7) NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMemberAttribute(Order = 17)]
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
		/// Children are the rows whose InspectionId equals this RowId. EmitDefaultValue=false means
		/// that when the getter returns null during serialization, the member is left out entirely.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Inspection_InspectionCustomField", Storage="_InspectionCustomFields", ThisKey="RowId", OtherKey="InspectionId")]
		[DataMemberAttribute(Order = 18, EmitDefaultValue=false)]
		public EntitySet<InspectionCustomField> InspectionCustomFields
		{
			get
			{
                // While serializing, a set that was never loaded gives null, so writing the object
                // out neither loads children from the database nor emits an empty list. At all
                // other times the set itself is returned and is loaded on first use.
                if (serializing && !this._InspectionCustomFields.HasLoadedOrAssignedValues)
				       return null;
			    return this._InspectionCustomFields;
			}
			set
			{
				// Assign replaces the contents, so each item added or removed goes through the
				// attach or detach callback passed to the EntitySet in Initialize.
				this._InspectionCustomFields.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Inspection_PointAnnotation", Storage="_PointAnnotations", ThisKey="RowId", OtherKey="InspectionId")]
		[DataMemberAttribute(Order = 19, EmitDefaultValue = false)]
		public EntitySet<PointAnnotation> PointAnnotations
		{
			get
			{
                if (serializing && !this._PointAnnotations.HasLoadedOrAssignedValues)
					return null;
			    return this._PointAnnotations;
			}
			set
			{
				this._PointAnnotations.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Inspection_LinearAnnotation", Storage="_LinearAnnotations", ThisKey="RowId", OtherKey="InspectionId")]
		[DataMemberAttribute(Order = 20, EmitDefaultValue = false)]
		public EntitySet<LinearAnnotation> LinearAnnotations
		{
			get
			{
                if (serializing && !this._LinearAnnotations.HasLoadedOrAssignedValues)
					return null;
			    return this._LinearAnnotations;
			}
			set
			{
				this._LinearAnnotations.Assign(value);
			}
		}
		
		/// <summary>
		/// IsForeignKey means DataStoreId holds this association's key; it is copied from the
		/// store's RowId whenever a store is assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DataStore_Inspection", Storage="_DataStore", ThisKey="DataStoreId", OtherKey="RowId", IsForeignKey=true)]
		public DataStore DataStore
		{
			get
			{
				return this._DataStore.Entity;
			}
			set
			{
				DataStore previousValue = this._DataStore.Entity;
				// The second test lets even a first assignment of null go through, so the
				// reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._DataStore.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old store's collection is told, so
						// any call back into this setter with null finds the value already
						// matching and does nothing.
						this._DataStore.Entity = null;
						previousValue.Inspections.Remove(this);
					}
					// The new reference is stored before the store's collection is told, for the
					// same reason: a call back from Add sees no change.
					this._DataStore.Entity = value;
					if ((value != null))
					{
						value.Inspections.Add(this);
						this._DataStoreId = value.RowId;
					}
					else
					{
						// Clearing the store resets the key to the default Guid, which a NOT NULL
						// column still accepts.
						this._DataStoreId = default(System.Guid);
					}
					this.SendPropertyChanged("DataStore");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before every field change; LINQ to SQL can listen for it to take a copy of the
		/// original values before the first edit.
		/// </summary>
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
		/// Runs when an entity joins InspectionCustomFields. Setting the child's Inspection goes
		/// through the child's setter, which copies this RowId into its InspectionId. The child's
		/// own Add back into this set finds the entity already present and stops.
		/// </summary>
		private void attach_InspectionCustomFields(InspectionCustomField entity)
		{
			this.SendPropertyChanging();
			entity.Inspection = this;
		}
		
		/// <summary>
		/// Runs when an entity leaves the set; the child's setter then resets its InspectionId to
		/// the default Guid.
		/// </summary>
		private void detach_InspectionCustomFields(InspectionCustomField entity)
		{
			this.SendPropertyChanging();
			entity.Inspection = null;
		}
		
		/// <summary>
		/// Same attach pattern as custom fields, for point annotations.
		/// </summary>
		private void attach_PointAnnotations(PointAnnotation entity)
		{
			this.SendPropertyChanging();
			entity.Inspection = this;
		}
		
		private void detach_PointAnnotations(PointAnnotation entity)
		{
			this.SendPropertyChanging();
			entity.Inspection = null;
		}
		
		/// <summary>
		/// Same attach pattern again, for linear annotations.
		/// </summary>
		private void attach_LinearAnnotations(LinearAnnotation entity)
		{
			this.SendPropertyChanging();
			entity.Inspection = this;
		}
		
		private void detach_LinearAnnotations(LinearAnnotation entity)
		{
			this.SendPropertyChanging();
			entity.Inspection = null;
		}

		/// <summary>
		/// Shared by the constructor and OnDeserializing, so both creation paths build the same
		/// collections with the same callbacks.
		/// </summary>
		private void Initialize()
        {
            this._InspectionCustomFields = new EntitySet<InspectionCustomField>(this.attach_InspectionCustomFields, this.detach_InspectionCustomFields);
            this._PointAnnotations = new EntitySet<PointAnnotation>(this.attach_PointAnnotations, this.detach_PointAnnotations);
            this._LinearAnnotations = new EntitySet<LinearAnnotation>(this.attach_LinearAnnotations, this.detach_LinearAnnotations);
            this._DataStore = default(EntityRef<DataStore>);
        }

        /// <summary>
        /// DataContractSerializer does not call the constructor, so without this hook the EntitySet
        /// fields would still be null when the data members are filled in.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context)
        {
            Initialize();
        }

        [System.Runtime.Serialization.OnSerializing]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void OnSerializing(StreamingContext context)
        {
            // Switches the collection getters into null-when-unloaded mode for the rest of this
            // serialization.
            serializing = true;
        }

        [System.Runtime.Serialization.OnSerialized]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void OnSerialized(StreamingContext context)
        {
            // Restores normal getters, so later reads load and return the sets.
            serializing = false;
        }
	}
}
#pragma warning restore 1591
