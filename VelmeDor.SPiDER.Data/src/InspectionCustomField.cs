/*
 * Maps one row of the INSPECTION_CUSTOM_FIELD table, a name and value pair that belongs to one
 * inspection, as an object that LINQ to SQL can track and that DataContractSerializer can
 * serialize. Column setters raise PropertyChanging and PropertyChanged only when the value
 * differs. The Inspection property and the parent's InspectionCustomFields set update each other,
 * and the InspectionId key follows the assigned parent.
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
	/// The Inspection back reference has no DataMember, so a serialized field does not carry its
	/// parent along.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="[dbo].[INSPECTION_CUSTOM_FIELD]")]
	[DataContractAttribute()]
	public class InspectionCustomField : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _RowId;
		
		private System.Guid _ProjectId;
		
		private System.Guid _InspectionId;
		
		private string _Name;
		
		private string _Value;
		
		private int _RowVersion;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _CreatedTime;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.DateTime> _ModifiedTime;
		
		/// <summary>
		/// Holds the parent Inspection once it is loaded or assigned; it guards direct changes to
		/// InspectionId.
		/// </summary>
		private EntityRef<Inspection> _Inspection;

		/// <summary>
		/// Initializes a new instance of the <see cref="InspectionCustomField"/> class.
		/// </summary>
		public InspectionCustomField()
		{
			// Initialize is also called by OnDeserializing, because the serializer skips this
			// constructor.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[INSPECTION_ID]", Storage="_InspectionId", DbType="UniqueIdentifier NOT NULL")]
		[DataMemberAttribute(Order = 3)]
		public System.Guid InspectionId
		{
			get
			{
				return this._InspectionId;
			}
			set
			{
				if ((this._InspectionId != value))
				{
					// After a parent object is loaded or assigned, move the field with the
					// Inspection property instead; a direct key change throws.
					if (this._Inspection.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._InspectionId = value;
					this.SendPropertyChanged("InspectionId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[NAME]", Storage="_Name", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		[DataMemberAttribute(Order = 4)]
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
		
		/// <summary>
		/// NVarChar(MAX) sets no length limit, but CanBeNull=false marks null as not allowed here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[VALUE]", Storage="_Value", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		[DataMemberAttribute(Order = 5)]
		public string Value
		{
			get
			{
				return this._Value;
			}
			set
			{
				if ((this._Value != value))
				{
					this.SendPropertyChanging();
					this._Value = value;
					this.SendPropertyChanged("Value");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[ROW_VERSION]", Storage="_RowVersion", DbType="Int NOT NULL")]
		[DataMemberAttribute(Order = 6)]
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
		[DataMemberAttribute(Order = 7)]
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
		[DataMemberAttribute(Order = 8)]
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
		[DataMemberAttribute(Order = 9)]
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
		[DataMemberAttribute(Order = 10)]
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
		/// IsForeignKey means InspectionId holds this association's key, matched against the
		/// parent's RowId.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Inspection_InspectionCustomField", Storage="_Inspection", ThisKey="InspectionId", OtherKey="RowId", IsForeignKey=true)]
		public Inspection Inspection
		{
			get
			{
				return this._Inspection.Entity;
			}
			set
			{
				Inspection previousValue = this._Inspection.Entity;
				// The second test makes even a first assignment of null count as assigned.
				if (((previousValue != value) 
							|| (this._Inspection.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove; the parent's detach callback
						// then sets this property to null, which already matches, so it does
						// nothing.
						this._Inspection.Entity = null;
						previousValue.InspectionCustomFields.Remove(this);
					}
					this._Inspection.Entity = value;
					if ((value != null))
					{
						// Add runs the parent's attach callback, which sets this property to the
						// same parent. The reference was stored first, so that call changes
						// nothing and the loop ends.
						value.InspectionCustomFields.Add(this);
						// For example, assigning an inspection whose RowId is G sets InspectionId
						// to G; assigning null resets it to the default Guid.
						this._InspectionId = value.RowId;
					}
					else
					{
						this._InspectionId = default(System.Guid);
					}
					this.SendPropertyChanged("Inspection");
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
		/// Only the reference needs resetting; this class owns no collections.
		/// </summary>
		private void Initialize()
        {
            this._Inspection = default(EntityRef<Inspection>);
        }

        /// <summary>
        /// Runs before the serializer fills in data members, because constructors are skipped
        /// during deserialization.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context)
        {
            Initialize();
        }
	}
}
#pragma warning restore 1591
