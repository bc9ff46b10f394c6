/*
 * Wraps either a cube object or a hand-written MDX fragment as a design element for the MDX
 * generator. The constructors that take a target copy its naming, parent, dimension and hierarchy
 * into local fields. They then pick Type and ResultType from the target's exact runtime class. The
 * constructors that take code store the fragment as both Code and UniqueName. After construction
 * these copies are independent fields, and only ToCoord and ToString read the target directly.
 */
using System;
using System.ComponentModel;
using Calrivex.Lib.Core;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.Olap.Mdx.Generator
{
    [Serializable()]
    public class MdxDesignElement : IOlapElement, ISubParticle, IOID, IHierarchyProvider, IComparable, IGeneratorElement
    {
		/// <summary>
		/// Null for elements built from code; when set, ToCoord and ToString defer to it.
		/// </summary>
		private IGeneratorElement target = null;
		
		private string description = null;
		private string code = null;
		private string withCode = null;
		private IOlapElement parent = null;
		private string name = null;
		private string uniqueName = null;
		private string caption = null;
		private int ordinal = 0;
		private int dimesionType = 0;
		private Dimension dimension = null;
		/// <summary>
		/// Stays Hierarchy.Internal unless a target supplies its own hierarchy or the property is
		/// set.
		/// </summary>
		private Hierarchy hierarchy = Hierarchy.Internal;
        private MdxDesignElementTypeEnum type = MdxDesignElementTypeEnum.Custom;
        private MdxDesignElementTypeEnum resultType = MdxDesignElementTypeEnum.ResultCustom;
        private bool included = true;
		private GenericConfiguration extendedProperties = new GenericConfiguration();
		
		/// <summary>
		/// Each instance gets a fresh PID when it is created.
		/// </summary>
		private IPID identification = PID.NewPID();
		

        public MdxDesignElement() { }

        public MdxDesignElement(MdxDesignElementTypeEnum type)
        {
            this.type = type;
        }

        /// <summary>
        /// The chained constructor derives Type and ResultType from the target. Type is then
        /// overwritten with the passed value, while ResultType keeps the derived one.
        /// </summary>
        public MdxDesignElement(MdxDesignElementTypeEnum type, IOlapElement target)
            : this(target, true)
        {
            this.type = type;
        }
        /// <summary>
        /// The code doubles as the unique name, so Key and UniqueName both return the fragment.
        /// </summary>
        public MdxDesignElement(MdxDesignElementTypeEnum type, string code)
            : this(type)
        {
            this.code = code;
            uniqueName = code;
        }

        public MdxDesignElement(MdxDesignElementTypeEnum type, string code, string caption)
            : this(type, code)
        {
            this.caption = caption;
        }

        public MdxDesignElement(IOlapElement target)
            : this(target, true)
        { }

        /// <summary>
        /// Chains to the type-only constructor, so Type starts as IOlapElement. A target whose
        /// class matches none of the branches below, including a subclass of one of them, keeps
        /// that Type and ResultCustom. A null target leaves every copied field at its default.
        /// </summary>
        public MdxDesignElement(IOlapElement target, bool included)
            : this(MdxDesignElementTypeEnum.IOlapElement)
        {
            this.included = included;

            this.target = target;

            if (target != null)
            {
                parent = target.Parent;
                hierarchy = target.Hierarchy;
				dimension = target.Dimension;

                name = target.Name;
                uniqueName = target.UniqueName;
                caption = target.Caption;
                code = target.Code;
				dimension =  target.Dimension;
				hierarchy = target.Hierarchy;
                // Matching uses exact GetType equality rather than "is", so derived classes fall
                // through every branch.
                if (Target.GetType() == typeof(Level))
                {
                    this.ResultType = MdxDesignElementTypeEnum.ResultSet;
                    this.Type = MdxDesignElementTypeEnum.CubeMeasure;

					// Levels yield their whole member set, for example code [Date].[Year] becomes
					// [Date].[Year].AllMembers. UniqueName keeps the target's plain value.
					code =  target.Code + ".AllMembers";
                }
                else if (Target.GetType() == typeof(Hierarchy))
                {
                    this.ResultType = MdxDesignElementTypeEnum.ResultSet;
                    this.Type = MdxDesignElementTypeEnum.CubeNamedSet;
                }
                else if (Target.GetType() == typeof(Member))
                {
                    this.ResultType = MdxDesignElementTypeEnum.ResultMember;
                    this.Type = MdxDesignElementTypeEnum.MdxOperationManage;
                }
                else if (Target.GetType() == typeof(KeyPerformanceIndicator))
                {
                    this.ResultType = MdxDesignElementTypeEnum.ResultSet;
                    this.Type = MdxDesignElementTypeEnum.MdxKPI;
                }
                else if (Target.GetType() == typeof(Measure))
                {
                    this.ResultType = MdxDesignElementTypeEnum.ResultMember;
                    this.Type = MdxDesignElementTypeEnum.MdxOperationManage;
                    // Only the measure branch sets DimensionType, to 2; every other path leaves it
                    // at 0.
                    DimensionType = 2;
                }
                else if (Target.GetType() == typeof(Set))
                {
                    this.ResultType = MdxDesignElementTypeEnum.ResultSet;
                    this.Type = MdxDesignElementTypeEnum.MdxOperationDrillDownMember;
                }
            }
        }

        public MdxDesignElementTypeEnum Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public MdxDesignElementTypeEnum ResultType
        {
            get
            {
                return resultType;
            }
            set
            {
                resultType = value;
            }
        }

        public bool Included
        {
            get
            {
                return included;
            }
            set
            {
                included = value;
            }
        }

        public IGeneratorElement Target
        {
            get
            {
                return target;
            }
            set
            {
                target = value;
            }
        }
		
		public GenericConfiguration ExtendedProperties {
			get { return extendedProperties; }
			set { extendedProperties = value; }
		}
		
		/// <summary>
		/// Key is a second view of uniqueName, so setting either Key or UniqueName changes both.
		/// </summary>
		public string Key {
			get { return uniqueName; }
			set { uniqueName = value; }
		}
		
		public string Description {
			get { return description; }
			set { description = value; }
		}
		
		public IPID Identification {
			get { return identification; }
			set { identification = value; }
		}
        
		public virtual string Code {
			get { return code; }
			set {this.code = value;}
		}
		
		public virtual string WithCode {
			get { return withCode; }
			set { withCode = value; }
		}
		
		public IOlapElement Parent {
			get { return parent; }
			set { parent = value; }
		}
		
		public string Name {
			get { return name; }
			set { name = value; }
		}
		
		public string UniqueName {
			get { return uniqueName; }
			set { uniqueName = value; }
		}
		
		public string Caption {
			get { return caption; }
			set { caption = value; }
		}
		
		public int Ordinal {
			get { return ordinal; }
			set { ordinal = value; }
		}
		
		public int DimensionType {
			get { return dimesionType; }
			set { dimesionType = value; }
		}
		
		public Dimension Dimension {
			get { return dimension;}
			set { dimension = value;}
		}
		
		public Hierarchy Hierarchy {
			get { return hierarchy; }
			set { hierarchy = value; }
		}

        /// <summary>
        /// Returns null for elements built from code; otherwise delegates to the target, cast to
        /// IOlapElement.
        /// </summary>
        public Data.Coord ToCoord(Data.CoordSurface surface, int axisIndex, int row, int col)
        {
            return target == null ? null : ((IOlapElement)target).ToCoord(surface, axisIndex, row, col);
        }

        /// <summary>
        /// Ordering compares hash codes only, so the order carries no meaning about the elements.
        /// Null sorts before any element, and two elements with equal hash codes compare as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;
            else return GetHashCode().CompareTo(obj.GetHashCode());
        }

        /// <summary>
        /// An element with a target shows the target's caption and unique name, for example Sales -
        /// [Measures].[Sales]. An element built from code shows its Code, which may be null.
        /// </summary>
        public override string ToString()
        {
            if (this != null && target != null) return ((IOlapElement)target).Caption + " - " + ((IOlapElement)target).UniqueName;
            else return Code;
        }
    }
}
