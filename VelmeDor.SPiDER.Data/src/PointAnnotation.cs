/*
 * Maps one row of the POINT_ANNOTATION table to a LINQ to SQL entity that can also be serialized
 * as a data contract. The row describes a named, typed point with one 3D position, a size, a
 * colour value, notes and audit columns. Each column setter ignores an equal value and brackets
 * any real change with PropertyChanging and PropertyChanged, so a tracking DataContext sees the
 * edit. Assigning Inspection updates the parent's PointAnnotations collection and copies the
 * parent's RowId into _InspectionId; after that, InspectionId can no longer be set directly.
 * Initialize gives the parent reference its empty state at construction and again before
 * deserialization.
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
	using System.Runtime.Serialization;
	using System;

	/// <summary>
	/// DataMember Order fixes the serialized field order. The parent Inspection has no DataMember,
	/// so only its key travels with the row.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="[dbo].[POINT_ANNOTATION]")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class PointAnnotation : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private System.Guid _RowId;
		
		private System.Guid _InspectionId;
		
		private string _Name;
		
		/// <summary>
		/// Backs the Type property. The column name is [TYPE], and change notifications carry the
		/// name "Type" rather than the field name.
		/// </summary>
		private string _PointType;
		
		private float _PositionX;
		
		private float _PositionY;
		
		private float _PositionZ;
		
		private float _Size;
		
		private int _Color;
		
		private string _Notes;
		
		private int _RowVersion;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _CreatedTime;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.DateTime> _ModifiedTime;
		
		/// <summary>
		/// Holds the parent Inspection. Its HasLoadedOrAssignedValue flag decides whether
		/// InspectionId may be written directly.
		/// </summary>
		private EntityRef<Inspection> _Inspection;
		
		public PointAnnotation()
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
		
		/// <summary>
		/// Setting this directly is refused once the Inspection reference is loaded or assigned;
		/// then only the Inspection setter changes the two in step.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[INSPECTION_ID]", Storage="_InspectionId", DbType="UniqueIdentifier NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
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
					// Nothing is thrown when the value equals the current key, so rewriting the
					// same id is harmless.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[NAME]", Storage="_Name", DbType="NVarChar(40) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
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
		/// The 20-character limit comes only from the column type; the setter checks neither length
		/// nor null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[TYPE]", Storage="_PointType", DbType="NVarChar(20) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public string Type
		{
			get
			{
				return this._PointType;
			}
			set
			{
				if ((this._PointType != value))
				{
					this.SendPropertyChanging();
					this._PointType = value;
					this.SendPropertyChanged("Type");
				}
			}
		}
		
		/// <summary>
		/// X, Y and Z are separate columns, so each changed coordinate raises its own pair of
		/// events. Moving from (0,0,0) to (1,0,2) raises two pairs, and the Y setter stays silent.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[POSITION_X]", Storage="_PositionX", DbType="Real NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public float PositionX
		{
			get
			{
				return this._PositionX;
			}
			set
			{
				if ((this._PositionX != value))
				{
					this.SendPropertyChanging();
					this._PositionX = value;
					this.SendPropertyChanged("PositionX");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[POSITION_Y]", Storage="_PositionY", DbType="Real NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public float PositionY
		{
			get
			{
				return this._PositionY;
			}
			set
			{
				if ((this._PositionY != value))
				{
					this.SendPropertyChanging();
					this._PositionY = value;
					this.SendPropertyChanged("PositionY");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[POSITION_Z]", Storage="_PositionZ", DbType="Real NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		public float PositionZ
		{
			get
			{
				return this._PositionZ;
			}
			set
			{
				if ((this._PositionZ != value))
				{
					this.SendPropertyChanging();
					this._PositionZ = value;
					this.SendPropertyChanged("PositionZ");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[SIZE]", Storage="_Size", DbType="Real NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public float Size
		{
			get
			{
				return this._Size;
			}
			set
			{
				if ((this._Size != value))
				{
					this.SendPropertyChanging();
					this._Size = value;
					this.SendPropertyChanged("Size");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[COLOR]", Storage="_Color", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public int Color
		{
			get
			{
				return this._Color;
			}
			set
			{
				if ((this._Color != value))
				{
					this.SendPropertyChanging();
					this._Color = value;
					this.SendPropertyChanged("Color");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[NOTES]", Storage="_Notes", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		public string Notes
		{
			get
			{
				return this._Notes;
			}
			set
			{
				if ((this._Notes != value))
				{
					this.SendPropertyChanging();
					this._Notes = value;
					this.SendPropertyChanged("Notes");
				}
			}
		}
		
		/// <summary>
		/// This is a plain Int column with no IsVersion flag, so this class never increments it.
		/// Unlike the audit columns, it takes part in the concurrency comparison on update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[ROW_VERSION]", Storage="_RowVersion", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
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
		/// UpdateCheck.Never, which is shared with the other three audit columns, stops a differing
		/// database value from counting as a concurrency conflict on update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[CREATED_BY]", Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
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
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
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
		/// Two null values compare equal under the lifted != operator, so clearing an already-null
		/// value raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[MODIFIED_BY]", Storage="_ModifiedBy", DbType="UniqueIdentifier NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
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
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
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
		/// Links this row's InspectionId to the parent's RowId. The getter returns null until the
		/// reference is loaded or assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Inspection_PointAnnotation", Storage="_Inspection", ThisKey="InspectionId", OtherKey="RowId", IsForeignKey=true)]
		public Inspection Inspection
		{
			get
			{
				return this._Inspection.Entity;
			}
			set
			{
				Inspection previousValue = this._Inspection.Entity;
				// A first assignment runs even when it equals the current value. Setting null on a
				// fresh object still marks the reference assigned and zeroes _InspectionId, and
				// from then on direct InspectionId writes throw.
				if (((previousValue != value) 
							|| (this._Inspection.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before the Remove call means that a nested call
						// to this setter with null sees no previous parent and makes no change.
						this._Inspection.Entity = null;
						previousValue.PointAnnotations.Remove(this);
					}
					this._Inspection.Entity = value;
					if ((value != null))
					{
						value.PointAnnotations.Add(this);
						// The field is written directly, bypassing the InspectionId setter, which
						// would throw now that the reference is assigned.
						this._InspectionId = value.RowId;
					}
					else
					{
						// With no parent, the key becomes Guid.Empty.
						this._InspectionId = default(System.Guid);
					}
					this.SendPropertyChanged("Inspection");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// The same empty-name argument object is reused on every call, so listeners cannot tell
		/// which property is about to change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike PropertyChanging, each call creates new arguments carrying the property name
		/// passed in by the setter.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Resets the parent reference to an unassigned EntityRef, which permits direct
		/// InspectionId writes again.
		/// </summary>
		private void Initialize()
		{
			this._Inspection = default(EntityRef<Inspection>);
		}
		/// <summary>
		/// Because the serializer skips constructors, this hook reinitializes the EntityRef before
		/// the serialized members are applied.
		/// </summary>
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
	}
}
#pragma warning restore 1591
