/*
 * Maps one row of the LINEAR_ANNOTATION table to a LINQ to SQL entity that can also be serialized
 * as a data contract. The row holds two 3D end points, a size, a colour value, notes and audit
 * columns. Every column setter ignores an equal value; otherwise it raises PropertyChanging,
 * stores the field and raises PropertyChanged, which is how a tracking DataContext learns of
 * edits. The Inspection association keeps _InspectionId and the parent's LinearAnnotations
 * collection in step, and once that association is loaded or assigned, the InspectionId setter
 * refuses new values. Initialize resets the association at construction and again before data
 * contract deserialization.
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
	/// The table and column attributes drive LINQ to SQL reads and writes, and the DataMember Order
	/// values fix the serialized field order. Inspection has no DataMember, so the parent object is
	/// not serialized with the row.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="[dbo].[LINEAR_ANNOTATION]")]
	[global::System.Runtime.Serialization.DataContractAttribute()]
	public class LinearAnnotation : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private System.Guid _RowId;
		
		private System.Guid _InspectionId;
		
		private string _Name;
		
		private float _Position1X;
		
		private float _Position1Y;
		
		private float _Position1Z;
		
		private float _Position2X;
		
		private float _Position2Y;
		
		private float _Position2Z;
		
		private float _Size;
		
		private int _Color;
		
		private string _Notes;
		
		private int _RowVersion;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _CreatedTime;
		
		private System.Nullable<System.Guid> _ModifiedBy;
		
		private System.Nullable<System.DateTime> _ModifiedTime;
		
		/// <summary>
		/// Lazy reference to the parent Inspection. HasLoadedOrAssignedValue stays false until a
		/// value is loaded or the Inspection setter runs, and InspectionId checks that flag before
		/// accepting a change.
		/// </summary>
		private EntityRef<Inspection> _Inspection;
		
		public LinearAnnotation()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Primary key column. The setter uses the same compare-and-notify pattern as every other
		/// column and adds no guard of its own.
		/// </summary>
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
		/// Assigning this directly is refused once the Inspection reference is loaded or assigned.
		/// Use the Inspection setter then, to keep the key and the reference consistent.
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
					// The exception is reached only when the value actually differs, so writing
					// back the current key does nothing, even while the reference is set.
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
		
		/// <summary>
		/// CanBeNull=false and NVarChar(40) are mapping facts only. The setter accepts null and
		/// strings of any length, so an over-long name is rejected only when the change reaches the
		/// database.
		/// </summary>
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
		/// Real maps to float. Because NaN never equals itself, assigning NaN always raises both
		/// events, while assigning 1.5f over 1.5f raises neither.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[POSITION_1_X]", Storage="_Position1X", DbType="Real NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public float Position1X
		{
			get
			{
				return this._Position1X;
			}
			set
			{
				if ((this._Position1X != value))
				{
					this.SendPropertyChanging();
					this._Position1X = value;
					this.SendPropertyChanged("Position1X");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[POSITION_1_Y]", Storage="_Position1Y", DbType="Real NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public float Position1Y
		{
			get
			{
				return this._Position1Y;
			}
			set
			{
				if ((this._Position1Y != value))
				{
					this.SendPropertyChanging();
					this._Position1Y = value;
					this.SendPropertyChanged("Position1Y");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[POSITION_1_Z]", Storage="_Position1Z", DbType="Real NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public float Position1Z
		{
			get
			{
				return this._Position1Z;
			}
			set
			{
				if ((this._Position1Z != value))
				{
					this.SendPropertyChanging();
					this._Position1Z = value;
					this.SendPropertyChanged("Position1Z");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[POSITION_2_X]", Storage="_Position2X", DbType="Real NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		public float Position2X
		{
			get
			{
				return this._Position2X;
			}
			set
			{
				if ((this._Position2X != value))
				{
					this.SendPropertyChanging();
					this._Position2X = value;
					this.SendPropertyChanged("Position2X");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[POSITION_2_Y]", Storage="_Position2Y", DbType="Real NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public float Position2Y
		{
			get
			{
				return this._Position2Y;
			}
			set
			{
				if ((this._Position2Y != value))
				{
					this.SendPropertyChanging();
					this._Position2Y = value;
					this.SendPropertyChanged("Position2Y");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[POSITION_2_Z]", Storage="_Position2Z", DbType="Real NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public float Position2Z
		{
			get
			{
				return this._Position2Z;
			}
			set
			{
				if ((this._Position2Z != value))
				{
					this.SendPropertyChanging();
					this._Position2Z = value;
					this.SendPropertyChanged("Position2Z");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[SIZE]", Storage="_Size", DbType="Real NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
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
		
		/// <summary>
		/// Stored as a plain int; the setter imposes no range or format on it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[COLOR]", Storage="_Color", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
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
		
		/// <summary>
		/// The same rules as Name apply, with a 1000-character column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[NOTES]", Storage="_Notes", DbType="NVarChar(1000) NOT NULL", CanBeNull=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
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
		/// This is an ordinary Int column, not marked IsVersion, so nothing in this class
		/// increments it. With no version member, LINQ to SQL includes it among the columns
		/// compared for concurrency on update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[ROW_VERSION]", Storage="_RowVersion", DbType="Int NOT NULL")]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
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
		/// UpdateCheck.Never keeps this column and the other three audit columns out of the
		/// optimistic concurrency comparison. A differing audit value in the database therefore
		/// does not by itself cause a conflict on update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[CREATED_BY]", Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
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
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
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
		/// Assigning null over null raises no events, because the lifted != operator treats two
		/// nulls as equal.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[MODIFIED_BY]", Storage="_ModifiedBy", DbType="UniqueIdentifier NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=16)]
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
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=17)]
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
		/// ThisKey and OtherKey pair this row's InspectionId with the parent's RowId. The getter
		/// returns whatever the EntityRef holds, which is null until a value is loaded or assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Inspection_LinearAnnotation", Storage="_Inspection", ThisKey="InspectionId", OtherKey="RowId", IsForeignKey=true)]
		public Inspection Inspection
		{
			get
			{
				return this._Inspection.Entity;
			}
			set
			{
				Inspection previousValue = this._Inspection.Entity;
				// The second test lets a first assignment through even when it matches the current
				// value. For example, setting null on a new object: previousValue and value are
				// both null, but the flag is false, so the body runs, marks the reference assigned
				// and sets _InspectionId to Guid.Empty.
				if (((previousValue != value) 
							|| (this._Inspection.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove is called. A re-entrant call to
						// this setter with null then finds previousValue null and the flag already
						// true, so it changes nothing.
						this._Inspection.Entity = null;
						previousValue.LinearAnnotations.Remove(this);
					}
					this._Inspection.Entity = value;
					if ((value != null))
					{
						value.LinearAnnotations.Add(this);
						// The field is written directly because the InspectionId setter would now
						// throw, since the reference has just been assigned.
						this._InspectionId = value.RowId;
					}
					else
					{
						// Detaching leaves the key at Guid.Empty, not at the old parent's id.
						this._InspectionId = default(System.Guid);
					}
					this.SendPropertyChanged("Inspection");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// All calls share one static argument object with an empty property name. PropertyChanging
		/// listeners therefore learn that a change is coming, but not which property.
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
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Leaves the parent reference empty and unassigned, which allows InspectionId to be
		/// written directly again.
		/// </summary>
		private void Initialize()
		{
			this._Inspection = default(EntityRef<Inspection>);
		}
		/// <summary>
		/// Data contract deserialization does not run the constructor, so this hook calls
		/// Initialize to put the EntityRef field in its starting state before members are read.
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
