#pragma warning disable 1591

namespace VelmeDor.SPiDER.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Storage location row: the folder that holds inspection files, shared by projects.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="[dbo].[DATA_STORE]")]
	[DataContract]
	public class DataStore : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _RowId;
		
		private string _Name;
		
		private string _Path;
		
		private int _AllocatedSize;
		
		private int _RowVersion;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _CreatedTime;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.DateTime> _ModifiedTime;
		
		private EntitySet<ProjectDataStore> _ProjectDataStores;
		
		private EntitySet<Inspection> _Inspections;
		
    public DataStore()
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Path", DbType="NVarChar(260) NOT NULL", CanBeNull=false, Name="[PATH]")]
    [DataMember(Order=3)]
    public string Path
		{
			get
			{
				return this._Path;
			}
			set
			{
				if ((this._Path != value))
				{
					this.SendPropertyChanging();
					this._Path = value;
					this.SendPropertyChanged("Path");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AllocatedSize", DbType="Int NOT NULL", Name="[ALLOCATED_SIZE]")]
    [DataMember(Order=4)]
    public int AllocatedSize
		{
			get
			{
				return this._AllocatedSize;
			}
			set
			{
				if ((this._AllocatedSize != value))
				{
					this.SendPropertyChanging();
					this._AllocatedSize = value;
					this.SendPropertyChanged("AllocatedSize");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RowVersion", DbType="Int NOT NULL", Name="[ROW_VERSION]")]
    [DataMember(Order=5)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL", UpdateCheck=UpdateCheck.Never, Name="[CREATED_BY]")]
    [DataMember(Order=6)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedTime", DbType="DateTime2(7) NOT NULL", UpdateCheck=UpdateCheck.Never, Name="[CREATED_TIME]")]
    [DataMember(Order=7)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier NULL", UpdateCheck=UpdateCheck.Never, Name="[MODIFIED_BY]")]
    [DataMember(Order=8)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", DbType="DateTime2(7) NULL", UpdateCheck=UpdateCheck.Never, Name="[MODIFIED_TIME]")]
    [DataMember(Order=9)]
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DataStore_ProjectDataStore", Storage="_ProjectDataStores", ThisKey="RowId", OtherKey="DataStoreId")]
		public EntitySet<ProjectDataStore> ProjectDataStores
		{
			get
			{
				return this._ProjectDataStores;
			}
			set
			{
				this._ProjectDataStores.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DataStore_Inspection", Storage="_Inspections", ThisKey="RowId", OtherKey="DataStoreId")]
		public EntitySet<Inspection> Inspections
		{
			get
			{
				return this._Inspections;
			}
			set
			{
				this._Inspections.Assign(value);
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
		
		private void attach_ProjectDataStores(ProjectDataStore entity)
		{
			this.SendPropertyChanging();
			entity.DataStore = this;
		}
		
		private void detach_ProjectDataStores(ProjectDataStore entity)
		{
			this.SendPropertyChanging();
			entity.DataStore = null;
		}
		
		private void attach_Inspections(Inspection entity)
		{
			this.SendPropertyChanging();
			entity.DataStore = this;
		}
		
		private void detach_Inspections(Inspection entity)
		{
			this.SendPropertyChanging();
			entity.DataStore = null;
		}
		
    private void Initialize()
    {
      this._ProjectDataStores = new EntitySet<ProjectDataStore>(new Action<ProjectDataStore>(this.attach_ProjectDataStores), new Action<ProjectDataStore>(this.detach_ProjectDataStores));
      this._Inspections = new EntitySet<Inspection>(new Action<Inspection>(this.attach_Inspections), new Action<Inspection>(this.detach_Inspections));
    }

    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public void OnDeserializing(StreamingContext context)
    {
      this.Initialize();
    }
	}

	/// <summary>
	/// Link row between a project and a data store; Action is READY or DELETE.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="[dbo].[PROJECT_DATA_STORE]")]
	[DataContract]
	public class ProjectDataStore : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _RowId;
		
		private System.Guid _ProjectId;
		
		private System.Guid _DataStoreId;
		
		private string _Action;
		
		private int _RowVersion;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _CreatedTime;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.DateTime> _ModifiedTime;
		
		private EntityRef<Project> _Project;
		
		private EntityRef<DataStore> _DataStore;
		
    public ProjectDataStore()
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataStoreId", DbType="UniqueIdentifier NOT NULL", Name="[DATA_STORE_ID]")]
    [DataMember(Order=3)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Action", DbType="NVarChar(20) NOT NULL", CanBeNull=false, Name="[ACTION]")]
    [DataMember(Order=4)]
    public string Action
		{
			get
			{
				return this._Action;
			}
			set
			{
				if ((this._Action != value))
				{
					this.SendPropertyChanging();
					this._Action = value;
					this.SendPropertyChanged("Action");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RowVersion", DbType="Int NOT NULL", Name="[ROW_VERSION]")]
    [DataMember(Order=5)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL", UpdateCheck=UpdateCheck.Never, Name="[CREATED_BY]")]
    [DataMember(Order=6)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedTime", DbType="DateTime2(7) NOT NULL", UpdateCheck=UpdateCheck.Never, Name="[CREATED_TIME]")]
    [DataMember(Order=7)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier NULL", UpdateCheck=UpdateCheck.Never, Name="[MODIFIED_BY]")]
    [DataMember(Order=8)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", DbType="DateTime2(7) NULL", UpdateCheck=UpdateCheck.Never, Name="[MODIFIED_TIME]")]
    [DataMember(Order=9)]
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Project_ProjectDataStore", Storage="_Project", ThisKey="ProjectId", OtherKey="RowId", IsForeignKey=true)]
		public Project Project
		{
			get
			{
				return this._Project.Entity;
			}
			set
			{
				Project previousValue = this._Project.Entity;
				if (((previousValue != value) 
							|| (this._Project.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Project.Entity = null;
						previousValue.ProjectDataStores.Remove(this);
					}
					this._Project.Entity = value;
					if ((value != null))
					{
						value.ProjectDataStores.Add(this);
						this._ProjectId = value.RowId;
					}
					else
					{
						this._ProjectId = default(System.Guid);
					}
					this.SendPropertyChanged("Project");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DataStore_ProjectDataStore", Storage="_DataStore", ThisKey="DataStoreId", OtherKey="RowId", IsForeignKey=true)]
		public DataStore DataStore
		{
			get
			{
				return this._DataStore.Entity;
			}
			set
			{
				DataStore previousValue = this._DataStore.Entity;
				if (((previousValue != value) 
							|| (this._DataStore.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._DataStore.Entity = null;
						previousValue.ProjectDataStores.Remove(this);
					}
					this._DataStore.Entity = value;
					if ((value != null))
					{
						value.ProjectDataStores.Add(this);
						this._DataStoreId = value.RowId;
					}
					else
					{
						this._DataStoreId = default(System.Guid);
					}
					this.SendPropertyChanged("DataStore");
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
		
    private void Initialize()
    {
      this._Project = default(EntityRef<Project>);
      this._DataStore = default(EntityRef<DataStore>);
    }

    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public void OnDeserializing(StreamingContext context)
    {
      this.Initialize();
    }
	}

	/// <summary>
	/// Custom field definition that projects link to through ProjectCustomField.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="[dbo].[CUSTOM_FIELD]")]
	[DataContract]
	public class CustomField : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _RowId;
		
		private string _Name;
		
		private string _Title;
		
		private string _DataType;
		
		private string _EditorType;
		
		private bool _AddToNewProject;
		
		private int _DefaultSortOrder;
		
		private string _DefaultValue;
		
		private int _RowVersion;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _CreatedTime;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.DateTime> _ModifiedTime;
		
		private EntitySet<ProjectCustomField> _ProjectCustomFields;
		
    public CustomField()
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(255) NULL", Name="[TITLE]")]
    [DataMember(Order=3)]
    public string Title
		{
			get
			{
				return this._Title;
			}
			set
			{
				if ((this._Title != value))
				{
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataType", DbType="NVarChar(20) NOT NULL", CanBeNull=false, Name="[DATA_TYPE]")]
    [DataMember(Order=4)]
    public string DataType
		{
			get
			{
				return this._DataType;
			}
			set
			{
				if ((this._DataType != value))
				{
					this.SendPropertyChanging();
					this._DataType = value;
					this.SendPropertyChanged("DataType");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EditorType", DbType="NVarChar(20) NULL", Name="[EDITOR_TYPE]")]
    [DataMember(Order=5)]
    public string EditorType
		{
			get
			{
				return this._EditorType;
			}
			set
			{
				if ((this._EditorType != value))
				{
					this.SendPropertyChanging();
					this._EditorType = value;
					this.SendPropertyChanged("EditorType");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AddToNewProject", DbType="Bit NOT NULL", Name="[ADD_TO_NEW_PROJECT]")]
    [DataMember(Order=6)]
    public bool AddToNewProject
		{
			get
			{
				return this._AddToNewProject;
			}
			set
			{
				if ((this._AddToNewProject != value))
				{
					this.SendPropertyChanging();
					this._AddToNewProject = value;
					this.SendPropertyChanged("AddToNewProject");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultSortOrder", DbType="Int NOT NULL", Name="[DEFAULT_SORT_ORDER]")]
    [DataMember(Order=7)]
    public int DefaultSortOrder
		{
			get
			{
				return this._DefaultSortOrder;
			}
			set
			{
				if ((this._DefaultSortOrder != value))
				{
					this.SendPropertyChanging();
					this._DefaultSortOrder = value;
					this.SendPropertyChanged("DefaultSortOrder");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultValue", DbType="NVarChar(255) NULL", Name="[DEFAULT_VALUE]")]
    [DataMember(Order=8)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RowVersion", DbType="Int NOT NULL", Name="[ROW_VERSION]")]
    [DataMember(Order=9)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL", UpdateCheck=UpdateCheck.Never, Name="[CREATED_BY]")]
    [DataMember(Order=10)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedTime", DbType="DateTime2(7) NOT NULL", UpdateCheck=UpdateCheck.Never, Name="[CREATED_TIME]")]
    [DataMember(Order=11)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier NULL", UpdateCheck=UpdateCheck.Never, Name="[MODIFIED_BY]")]
    [DataMember(Order=12)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedTime", DbType="DateTime2(7) NULL", UpdateCheck=UpdateCheck.Never, Name="[MODIFIED_TIME]")]
    [DataMember(Order=13)]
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CustomField_ProjectCustomField", Storage="_ProjectCustomFields", ThisKey="RowId", OtherKey="CustomFieldId")]
		public EntitySet<ProjectCustomField> ProjectCustomFields
		{
			get
			{
				return this._ProjectCustomFields;
			}
			set
			{
				this._ProjectCustomFields.Assign(value);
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
		
		private void attach_ProjectCustomFields(ProjectCustomField entity)
		{
			this.SendPropertyChanging();
			entity.CustomField = this;
		}
		
		private void detach_ProjectCustomFields(ProjectCustomField entity)
		{
			this.SendPropertyChanging();
			entity.CustomField = null;
		}
		
    private void Initialize()
    {
      this._ProjectCustomFields = new EntitySet<ProjectCustomField>(new Action<ProjectCustomField>(this.attach_ProjectCustomFields), new Action<ProjectCustomField>(this.detach_ProjectCustomFields));
    }

    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public void OnDeserializing(StreamingContext context)
    {
      this.Initialize();
    }
	}
}
#pragma warning restore 1591
