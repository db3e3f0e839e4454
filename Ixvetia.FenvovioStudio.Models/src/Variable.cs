/*
 * Describes a variable with archiving, asynchronous, precision, dead band and verbosity settings,
 * plus unit, time zone, roles, categories, attributes and links to a value provider, an aggregate,
 * a template and an alert rule. Most setters call RaisePropertyChanged only when the new value
 * differs, so listeners get one notice per real change. XmlSerializer reads and writes
 * ArchivePeriod as a string through XmlArchivePeriod. The copy constructor duplicates settings and
 * collections, deep-copies ValueProvider and Aggregate and starts node links empty, while
 * OnDeserialized refills two lists the serializer may leave null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Variable : BaseModel
    {
        /// <summary>
        /// These defaults are readonly instance fields, so each Variable carries its own; the
        /// parameterless constructor copies them into the properties, giving a 10-minute archive
        /// period, dead band 0, Asynchronous true, EndAsyncPeriod false and null precision and
        /// verbosity.
        /// </summary>
        public readonly TimeSpan DefaultArchivePeriod = TimeSpan.FromMinutes(10);
        public readonly double DefaultDeadBand = 0.0;
        public readonly bool DefaultAsynchronous = true;
        public readonly bool DefaultAsyncPeriod = false;
        public readonly double? DefaultPrecision = null;
        public readonly double? DefaultVerbosity = null;

        public Variable()
        {
            ArchivePeriod = DefaultArchivePeriod;
            Asynchronous = DefaultAsynchronous;
            DeadBand = DefaultDeadBand;
            Precision = DefaultPrecision;            
            EndAsyncPeriod = DefaultAsyncPeriod;
            Verbosity = DefaultVerbosity;
            // All four collections start empty, while ValueProvider and Aggregate start null, so a
            // freshly built Variable has no null collection.
            Attributes = new ObservableCollection<AttributeLink>();
            IdCategories = new ObservableCollection<string>();
            ValueProvider = null;
            Aggregate = null; 
            IdRoles = new ObservableCollection<string>();
            VariableNodeLinks = new List<VariableNodeLink>();
        }

        /// <summary>
        /// This constructor does not run the parameterless one, so with a null model every
        /// collection stays null, ArchivePeriod stays TimeSpan.Zero and Asynchronous stays false.
        /// </summary>
        public Variable(Variable model) : base(model)
        {
            if (model != null)
            {
                // Collections are rebuilt only when the source has them, so a null list on model
                // stays null here; the elements themselves are shared, not copied.
                if (model.Attributes != null)
                {
                    Attributes = new ObservableCollection<AttributeLink>(model.Attributes);
                }
                if(model.IdCategories != null)
                {
                    IdCategories = new ObservableCollection<string>(model.IdCategories);
                }
                IdUnit = model.IdUnit;

                // This shares model's aggregate for the moment; the check further down replaces it
                // with a copy when it is not null.
                Aggregate = model.Aggregate;
                this.Verbosity = model.Verbosity;

                TimeZone = model.TimeZone;
                Asynchronous = model.Asynchronous;
                Disabled = model.Disabled;
                if (model.IdRoles != null)
                {
                    IdRoles = new ObservableCollection<string>(model.IdRoles);
                }
                ShortLabel = model.ShortLabel;

                ArchivePeriod = model.ArchivePeriod;
                ArchiveMode = model.ArchiveMode;
                EndAsyncPeriod = model.EndAsyncPeriod;
                Precision = model.Precision;
                DeadBand = model.DeadBand;
                // ValueProvider and Aggregate are deep-copied through their Copy methods; the as
                // casts yield null if Copy returns an object of another type.
                if (model.ValueProvider != null)
                {
                    ValueProvider = model.ValueProvider.Copy() as ValueProvider;
                }
                if (model.Aggregate != null)
                {
                    Aggregate = model.Aggregate.Copy() as MinuteStat;
                }

                IdTemplateDimensionalVariable = model.IdTemplateDimensionalVariable;
                IdAlertRule = model.IdAlertRule;

                // Node links are not copied: the copy always starts with an empty list.
                VariableNodeLinks = new List<VariableNodeLink>();
            }
        }

        [DataMember]
        public ObservableCollection<AttributeLink> Attributes { get; set; }
        /// <summary>
        /// Setter pattern used by most properties here: compare with the stored value and raise the
        /// change only on a difference; for collections this is a reference comparison, so adding
        /// items to the same collection raises nothing here.
        /// </summary>
        private ObservableCollection<string> _idCategories;
        [DataMember]
        public ObservableCollection<string> IdCategories
        {
            get
            {
                return _idCategories;
            }
            set
            {
                if (value != _idCategories)
                {
                    _idCategories = value;
                    RaisePropertyChanged(() => IdCategories);
                }
            }
        }

        /// <summary>
        /// IsNullable on Aggregate makes XmlSerializer write an element marked xsi:nil when it is
        /// null instead of leaving the element out.
        /// </summary>
        private MinuteStat _aggregate;
        [DataMember]
        [XmlElement(IsNullable = true)]
        public MinuteStat Aggregate
        {
            get
            {
                return _aggregate;
            }
            set
            {
                if (_aggregate != value)
                {
                    _aggregate = value;
                    RaisePropertyChanged(() => Aggregate);
                }
            }
        }
        private string _idUnit;
        [DataMember]
        public string IdUnit 
        {
            get 
            {
                return _idUnit;
            }
            set
            {
                if (_idUnit != value)
                {
                    _idUnit = value;
                    RaisePropertyChanged(() => IdUnit);
                }
            }
        }

        /// <summary>
        /// Verbosity and Precision are nullable; the lifted != treats two nulls as equal, so
        /// assigning null over null raises nothing.
        /// </summary>
        private double? _verbosity;
		[DataMember]
        public double? Verbosity 
        {
            get
            {
                return _verbosity;
            }
            set
            {
                if (_verbosity != value)
                {
                    _verbosity = value;
                    RaisePropertyChanged(() => Verbosity);
                }
            }
        }

        private string _timeZone;
        [DataMember]
        public string TimeZone
        {
            get
            {
                return _timeZone;
            }
            set
            {
                if (_timeZone != value)
                {
                    _timeZone = value;
                    RaisePropertyChanged(() => TimeZone);
                }
            }
        }
        private bool _asynchronous;
        [DataMember]
        public bool Asynchronous
        {
            get
            {
                return _asynchronous;
            }
            set
            {
                if (_asynchronous != value)
                {
                    _asynchronous = value;
                    RaisePropertyChanged(() => Asynchronous);
                }
            }
        }
        private bool _disabled;
        [DataMember]
        public bool Disabled
        {
            get
            {
                return _disabled;
            }
            set
            {
                if (_disabled != value)
                {
                    _disabled = value;
                    RaisePropertyChanged(() => Disabled);
                }
            }
        }

        /// <summary>
        /// IdRoles and ShortLabel are plain auto-properties and raise no change notice.
        /// </summary>
        [DataMember]
        public ObservableCollection<string> IdRoles { get; set; }

        [DataMember]
        public string ShortLabel { get; set; }

        /// <summary>
        /// XmlSerializer skips this property and uses XmlArchivePeriod instead; the data contract
        /// serializer still writes this TimeSpan directly.
        /// </summary>
        private TimeSpan _archivePeriod;
        [DataMember, XmlIgnore]
        public TimeSpan ArchivePeriod
        {
            get
            {
                return _archivePeriod;
            }
            set
            {
                if (_archivePeriod != value)
                {
                    _archivePeriod = value;
                    RaisePropertyChanged(() => ArchivePeriod);
                }
            }
        }

        /// <summary>
        /// Carries ArchivePeriod in XML as an ISO 8601 duration through XmlConvert: 10 minutes is
        /// written as PT10M, and reading PT10M sets ArchivePeriod back to 10 minutes through its
        /// setter; a malformed string makes XmlConvert.ToTimeSpan throw FormatException. It has no
        /// DataMember, so data contracts ignore it.
        /// </summary>
        [XmlElement("ArchivePeriod")]
        public string XmlArchivePeriod
        {
            get
            {
                return XmlConvert.ToString(ArchivePeriod);
            }
            set
            {
                ArchivePeriod = XmlConvert.ToTimeSpan(value);
            }
        }

        private ArchiveMode _archiveMode;
        [DataMember]
        public ArchiveMode ArchiveMode
        {
            get
            {
                return _archiveMode;
            }
            set
            {
                if (_archiveMode != value)
                {
                    _archiveMode = value;
                    RaisePropertyChanged(() => ArchiveMode);
                }
            }
        }

        private bool _endAsyncPeriod;
        [DataMember]
        public bool EndAsyncPeriod
        {
            get
            {
                return _endAsyncPeriod;
            }
            set
            {
                if (_endAsyncPeriod != value)
                {
                    _endAsyncPeriod = value;
                    RaisePropertyChanged(() => EndAsyncPeriod);
                }
            }
        }

        private double? _precision;
        [DataMember]
        public double? Precision
        {
            get
            {
                return _precision;
            }
            set
            {
                if (_precision != value)
                {
                    _precision = value;
                    RaisePropertyChanged(() => Precision);
                }
            }
        }
        /// <summary>
        /// DeadBand compares doubles with !=, so NaN differs from itself and each NaN assignment
        /// raises a change.
        /// </summary>
        private double _deadBand;
        [DataMember]
        public double DeadBand
        {
            get
            {
                return _deadBand;
            }
            set
            {
                if (_deadBand != value)
                {
                    _deadBand = value;
                    RaisePropertyChanged(() => DeadBand);
                }
            }
        }

        /// <summary>
        /// Fournisseur de valeur associé à la variable.
        /// </summary>
        [XmlElement(IsNullable = true)]
        [DataMember]
        public ValueProvider ValueProvider { get; set; }


        private string _idAlertRule;
        /// <summary>
        /// Identifiant de la règle d'alerte associée 
        /// </summary>
        [DataMember]
        public string IdAlertRule
        {
            get
            {
                return _idAlertRule;
            }
            set
            {
                if (_idAlertRule != value)
                {
                    _idAlertRule = value;
                    RaisePropertyChanged(() => IdAlertRule);
                }
            }
        }

        private string _idTemplateDimensionalVariable;
        /// <summary>
        /// Identifiant du gabarit dimensionnel associé
        /// </summary>
        [DataMember]
        public string IdTemplateDimensionalVariable
        {
            get
            {
                return _idTemplateDimensionalVariable;
            }
            set
            {
                if (_idTemplateDimensionalVariable != value)
                {
                    _idTemplateDimensionalVariable = value;
                    RaisePropertyChanged(() => IdTemplateDimensionalVariable);
                }
            }
        }

        /// <summary>
        /// A plain list with no change notice; the copy constructor never copies it and
        /// OnDeserialized replaces null with an empty list.
        /// </summary>
        [DataMember]
        public List<VariableNodeLink> VariableNodeLinks { get; set; }

        /// <summary>
        /// The data contract serializer does not run constructors, so lists absent from the data
        /// would stay null; IdRoles and VariableNodeLinks are reset to empty lists here, while
        /// Attributes and IdCategories are left as read. Alarm hides this method and calls it from
        /// its own handler.
        /// </summary>
        [OnDeserialized()]
        internal void OnDeserialized(StreamingContext context)
        {
            if (IdRoles == null)
            {
                IdRoles = new ObservableCollection<string>();
            }

            if (VariableNodeLinks == null)
            {
                VariableNodeLinks = new List<VariableNodeLink>();
            }

            if (Aggregate == null)
            {
                Aggregate = null;
            }            
        }

        /// <summary>
        /// Returns a new Variable built by the copy constructor, so the copy rules above apply.
        /// </summary>
        public override object Copy()
        {
            return new Variable(this);
        }
    }
}
