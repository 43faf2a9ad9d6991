#pragma warning disable 1591

namespace VelmeDor.SPiDER.Data
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public class DataModelsDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		public DataModelsDataContext() : 
				base(global::VelmeDor.SPiDER.Data.Properties.Settings.Default.ConnectionString, mappingSource)
		{
		}
		
		public DataModelsDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public DataModelsDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		public DataModelsDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public DataModelsDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		public System.Data.Linq.Table<UploadFile> UploadFiles
		{
			get
			{
				return this.GetTable<UploadFile>();
			}
		}

		public System.Data.Linq.Table<Project> Projects
		{
			get
			{
				return this.GetTable<Project>();
			}
		}

		public System.Data.Linq.Table<DataStore> DataStores
		{
			get
			{
				return this.GetTable<DataStore>();
			}
		}

		public System.Data.Linq.Table<ProjectDataStore> ProjectDataStores
		{
			get
			{
				return this.GetTable<ProjectDataStore>();
			}
		}

		public System.Data.Linq.Table<CustomField> CustomFields
		{
			get
			{
				return this.GetTable<CustomField>();
			}
		}

		public System.Data.Linq.Table<ProjectCustomField> ProjectCustomFields
		{
			get
			{
				return this.GetTable<ProjectCustomField>();
			}
		}

		public System.Data.Linq.Table<Appliance> Appliances
		{
			get
			{
				return this.GetTable<Appliance>();
			}
		}

		public System.Data.Linq.Table<Inspection> Inspections
		{
			get
			{
				return this.GetTable<Inspection>();
			}
		}

		public System.Data.Linq.Table<InspectionCustomField> InspectionCustomFields
		{
			get
			{
				return this.GetTable<InspectionCustomField>();
			}
		}

		public System.Data.Linq.Table<PointAnnotation> PointAnnotations
		{
			get
			{
				return this.GetTable<PointAnnotation>();
			}
		}

		public System.Data.Linq.Table<LinearAnnotation> LinearAnnotations
		{
			get
			{
				return this.GetTable<LinearAnnotation>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="[dbo].[UPLOAD_FILE]")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class UploadFile : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _RowId;
		
		private string _SessionId;
		
		private string _RemoteAddress;
		
		private string _LocalPath;
		
		private string _FileId;
		
		private string _FileName;
		
		private string _ContentType;
		
		private long _FileSize;
		
		private long _ChunkCount;
		
		private long _TotalChunkCount;
		
		private string _Status;
		
		private int _RowVersion;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _CreatedTime;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.DateTime> _ModifiedTime;

		public UploadFile()
		{
			this.Initialize();
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[ROW_ID]", Storage="_RowId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[SESSION_ID]", Storage="_SessionId", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public string SessionId
		{
			get
			{
				return this._SessionId;
			}
			set
			{
				if ((this._SessionId != value))
				{
					this.SendPropertyChanging();
					this._SessionId = value;
					this.SendPropertyChanged("SessionId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[REMOTE_ADDRESS]", Storage="_RemoteAddress", DbType="NVarChar(64) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public string RemoteAddress
		{
			get
			{
				return this._RemoteAddress;
			}
			set
			{
				if ((this._RemoteAddress != value))
				{
					this.SendPropertyChanging();
					this._RemoteAddress = value;
					this.SendPropertyChanged("RemoteAddress");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[LOCAL_PATH]", Storage="_LocalPath", DbType="NVarChar(260) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public string LocalPath
		{
			get
			{
				return this._LocalPath;
			}
			set
			{
				if ((this._LocalPath != value))
				{
					this.SendPropertyChanging();
					this._LocalPath = value;
					this.SendPropertyChanged("LocalPath");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[FILE_ID]", Storage="_FileId", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public string FileId
		{
			get
			{
				return this._FileId;
			}
			set
			{
				if ((this._FileId != value))
				{
					this.SendPropertyChanging();
					this._FileId = value;
					this.SendPropertyChanged("FileId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[FILE_NAME]", Storage="_FileName", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public string FileName
		{
			get
			{
				return this._FileName;
			}
			set
			{
				if ((this._FileName != value))
				{
					this.SendPropertyChanging();
					this._FileName = value;
					this.SendPropertyChanged("FileName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[CONTENT_TYPE]", Storage="_ContentType", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		public string ContentType
		{
			get
			{
				return this._ContentType;
			}
			set
			{
				if ((this._ContentType != value))
				{
					this.SendPropertyChanging();
					this._ContentType = value;
					this.SendPropertyChanged("ContentType");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[FILE_SIZE]", Storage="_FileSize", DbType="BigInt NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[CHUNK_COUNT]", Storage="_ChunkCount", DbType="BigInt NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public long ChunkCount
		{
			get
			{
				return this._ChunkCount;
			}
			set
			{
				if ((this._ChunkCount != value))
				{
					this.SendPropertyChanging();
					this._ChunkCount = value;
					this.SendPropertyChanged("ChunkCount");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[TOTAL_CHUNK_COUNT]", Storage="_TotalChunkCount", DbType="BigInt NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		public long TotalChunkCount
		{
			get
			{
				return this._TotalChunkCount;
			}
			set
			{
				if ((this._TotalChunkCount != value))
				{
					this.SendPropertyChanging();
					this._TotalChunkCount = value;
					this.SendPropertyChanged("TotalChunkCount");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[STATUS]", Storage="_Status", DbType="NVarChar(20) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[ROW_VERSION]", Storage="_RowVersion", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[CREATED_BY]", Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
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
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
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
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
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
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=16)]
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

    private void Initialize()
    {
    }
    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
    {
      this.Initialize();
    }
  }

	[global::System.Data.Linq.Mapping.TableAttribute(Name="[dbo].[PROJECT]")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class Project : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _RowId;
		
		private string _Name;
		
		private string _ShortName;
		
		private string _ExternalId;
		
		private string _OutputFileName;
		
		private string _DeliverableFileName;
		
		private string _TimeZone;
		
		private string _DefaultUnits;
		
		private bool _DefaultProject;
		
		private int _RowVersion;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _CreatedTime;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.DateTime> _ModifiedTime;
		
		private EntitySet<ProjectDataStore> _ProjectDataStores;
		
		private EntitySet<ProjectCustomField> _ProjectCustomFields;
		
		private bool serializing;

		public Project()
		{
			this.Initialize();
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[ROW_ID]", Storage="_RowId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[NAME]", Storage="_Name", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[SHORT_NAME]", Storage="_ShortName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public string ShortName
		{
			get
			{
				return this._ShortName;
			}
			set
			{
				if ((this._ShortName != value))
				{
					this.SendPropertyChanging();
					this._ShortName = value;
					this.SendPropertyChanged("ShortName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[EXTERNAL_ID]", Storage="_ExternalId", DbType="NVarChar(100) NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[OUTPUT_FILE_NAME]", Storage="_OutputFileName", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public string OutputFileName
		{
			get
			{
				return this._OutputFileName;
			}
			set
			{
				if ((this._OutputFileName != value))
				{
					this.SendPropertyChanging();
					this._OutputFileName = value;
					this.SendPropertyChanged("OutputFileName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[DELIVERABLE_FILE_NAME]", Storage="_DeliverableFileName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public string DeliverableFileName
		{
			get
			{
				return this._DeliverableFileName;
			}
			set
			{
				if ((this._DeliverableFileName != value))
				{
					this.SendPropertyChanging();
					this._DeliverableFileName = value;
					this.SendPropertyChanged("DeliverableFileName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[TIME_ZONE]", Storage="_TimeZone", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		public string TimeZone
		{
			get
			{
				return this._TimeZone;
			}
			set
			{
				if ((this._TimeZone != value))
				{
					this.SendPropertyChanging();
					this._TimeZone = value;
					this.SendPropertyChanged("TimeZone");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[DEFAULT_UNITS]", Storage="_DefaultUnits", DbType="NVarChar(20) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public string DefaultUnits
		{
			get
			{
				return this._DefaultUnits;
			}
			set
			{
				if ((this._DefaultUnits != value))
				{
					this.SendPropertyChanging();
					this._DefaultUnits = value;
					this.SendPropertyChanged("DefaultUnits");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[DEFAULT_PROJECT]", Storage="_DefaultProject", DbType="Bit NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public bool DefaultProject
		{
			get
			{
				return this._DefaultProject;
			}
			set
			{
				if ((this._DefaultProject != value))
				{
					this.SendPropertyChanging();
					this._DefaultProject = value;
					this.SendPropertyChanged("DefaultProject");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[ROW_VERSION]", Storage="_RowVersion", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[CREATED_BY]", Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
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
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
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
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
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
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Project_ProjectDataStore", Storage="_ProjectDataStores", ThisKey="RowId", OtherKey="ProjectId")]
		[global::System.Runtime.Serialization.DataMember(Order=15, EmitDefaultValue=false)]
		public EntitySet<ProjectDataStore> ProjectDataStores
		{
			get
			{
				if ((this.serializing && (this._ProjectDataStores.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
				return this._ProjectDataStores;
			}
			set
			{
				this._ProjectDataStores.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Project_ProjectCustomField", Storage="_ProjectCustomFields", ThisKey="RowId", OtherKey="ProjectId")]
		[global::System.Runtime.Serialization.DataMember(Order=16, EmitDefaultValue=false)]
		public EntitySet<ProjectCustomField> ProjectCustomFields
		{
			get
			{
				if ((this.serializing && (this._ProjectCustomFields.HasLoadedOrAssignedValues == false)))
				{
					return null;
				}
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

		private void attach_ProjectDataStores(ProjectDataStore entity)
		{
			this.SendPropertyChanging();
			entity.Project = this;
		}
		
		private void detach_ProjectDataStores(ProjectDataStore entity)
		{
			this.SendPropertyChanging();
			entity.Project = null;
		}
		
		private void attach_ProjectCustomFields(ProjectCustomField entity)
		{
			this.SendPropertyChanging();
			entity.Project = this;
		}
		
		private void detach_ProjectCustomFields(ProjectCustomField entity)
		{
			this.SendPropertyChanging();
			entity.Project = null;
		}

    private void Initialize()
    {
      this._ProjectDataStores = new EntitySet<ProjectDataStore>
		    (new Action<ProjectDataStore>(this.attach_ProjectDataStores), new Action<ProjectDataStore>(this.detach_ProjectDataStores));
      this._ProjectCustomFields = new EntitySet<ProjectCustomField>
		    (new Action<ProjectCustomField>(this.attach_ProjectCustomFields), new Action<ProjectCustomField>(this.detach_ProjectCustomFields));
    }
    [global::System.Runtime.Serialization.OnDeserializingAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
    {
      this.Initialize();
    }
    [global::System.Runtime.Serialization.OnSerializingAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public void OnSerializing(global::System.Runtime.Serialization.StreamingContext context)
    {
      this.serializing = true;
    }
    [global::System.Runtime.Serialization.OnSerializedAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public void OnSerialized(global::System.Runtime.Serialization.StreamingContext context)
    {
      this.serializing = false;
    }
  }
}
#pragma warning restore 1591
