using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Xml.Linq;
using System.Runtime.Serialization;
using System.Collections.Concurrent;
using System.Xml.Serialization;

namespace Rennetix.ProtocolModBus
{
	/// <summary>
	/// Those Objects encapsulate model bus information for a service
	/// </summary>
	[DataContract]
	public class ServiceModBusCfg : ServiceCfg
	{
		private readonly ILog m_Log = LogManager.GetLogger(typeof(ServiceModBusCfg));

		// Define attributes names for loading from XML config file
		// as static const
		public const string XML_ATTR_START_ADR = "StartAddress";
		public const string XML_ATTR_LEN = "Len";

		// Required  specifics parameters for supervision protocol  
		private ushort m_wStartAddress = 0;
		private ushort m_wLen = 0;
		/// <summary>
		/// Defaults to holding registers when no code is configured.
		/// </summary>
		private byte m_FunctionCode = 3;
		public const string XML_ATTR_FUNCTION_CODE = "FunctionCode";

		public const string XML_ATTR_OCCURENCY = "Occurency";

		public const string XML_ATTR_ENCODING = "Encoding";

		public ServiceModBusCfg()
		{
		}

		[DataMember]
		public virtual ushort StartAddress
		{
			get { return m_wStartAddress; }
			set { m_wStartAddress = value; }
		}

		[DataMember]
		public virtual ushort Len
		{
			get { return m_wLen; }
			set { m_wLen = value; }
		}

		[DataMember]
		public virtual byte FunctionCode
		{
			get { return this.m_FunctionCode; }
			set { this.m_FunctionCode = value; }
		}

		[DataMember]
		public virtual Occurency Occurency { get; set; }

		[XmlIgnore]
		protected ConcurrentDictionary<int, ushort> StartAddressByOccurency { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public int? Encoding { get; set; }

		/// <summary>
		/// Constructeur. Charge en memoire les element du protocole modbus
		/// </summary>
		/// <param name="elt_cfg">la partie du fichier de config XML qui concerne ce service</param>
		public ServiceModBusCfg(XElement elt_cfg)
			: base(elt_cfg)
		{

			// This constructor creates the occurrence address cache.
			// GetStartAddressByOccurency creates it when it is missing.
			StartAddressByOccurency = new ConcurrentDictionary<int, ushort>();

			XAttribute StartAddressAtt = elt_cfg.Attribute(XML_ATTR_START_ADR);
			XAttribute LenAtt = elt_cfg.Attribute(XML_ATTR_LEN);
			XAttribute FunctionCode = elt_cfg.Attribute(XML_ATTR_FUNCTION_CODE);
			XAttribute EncodingAtt = elt_cfg.Attribute(XML_ATTR_ENCODING);

			if (StartAddressAtt != null)
			{
				// A failed ushort/byte TryParse writes 0 to the out field. A bad value therefore
				// becomes 0, replacing the defaults, including function code 3.
				ushort.TryParse(StartAddressAtt.Value, out m_wStartAddress);
			}

			if (LenAtt != null)
			{
				ushort.TryParse(LenAtt.Value, out m_wLen);
			}

			if (FunctionCode != null)
			{
				byte.TryParse(FunctionCode.Value, out m_FunctionCode);
			}

			// Null when the attribute is missing or not an integer. EmitDefaultValue then omits it
			// from serialization.
			this.Encoding = int.TryParse(EncodingAtt?.Value, out int encoding) ? encoding : (int?)null;
		}

		/// <summary>
		/// Returns the address to read where the load number is.
		/// </summary>
		/// <param name="currentParam">Contains the load number</param>
		/// <returns>The address to read or write to</returns>
		public ushort GetStartAddressByOccurency(object currentParam)
		{
			var loadParam = currentParam as CLoadNumberParam;
			ushort addr = 0;

			// Without a load parameter, load number 0 is used, which always maps to StartAddress.
			if (loadParam == null)
			{
				// Default load number param for non-managed occurency services
				loadParam = new CLoadNumberParam(0);
				m_Log.DebugFormat("CLoadNumberParam is null => this service doesn't manage the start address by occurency. service={0}.", FinalServiceName);
			}


			if (StartAddressByOccurency == null)
			{
				StartAddressByOccurency = new ConcurrentDictionary<int, ushort>();
			}

			if (StartAddressByOccurency.TryGetValue(loadParam.LoadNumber, out ushort startAddrByOccurency))
			{
				addr = startAddrByOccurency;
			}
			else
			{
				// The ushort cast wraps sums above 65535.
				startAddrByOccurency = (ushort)(StartAddress + GetLoadOffset(loadParam));

				StartAddressByOccurency.TryAdd(loadParam.LoadNumber, startAddrByOccurency);

				addr = startAddrByOccurency;
			}

			return addr;
		}

		/// <summary>
		///  Calcul le début de la device correspondant au numéro de charge donné en parametre
		///  Le calcul est USAI_adr_deb + cpt_charge*Offset
		///  USAI_adr_deb= cst_usai_adr_deb
		///  cpt_charge=li_charge_number -1 
		///  
		///  Exemple: USAI_adr_deb= 2145; index 0
		/// Offset = 16 Nombre de registre
		/// hcharge = 10 => adr = 2145 + (10-1)*16 = 2289
		/// hcharge = 11 => adr = 2145 + (11-1)*16 = 2305
		/// </summary>
		/// <param name="load">numero de la charge à calculer</param>
		/// <returns></returns>
		private ushort GetLoadOffset(CLoadNumberParam load)
		{
			ushort cptCharge = 0;
			ushort offset = 0;

			//Get the occurence number of current IED
			if (load != null && this.Occurency != null)
			{
				cptCharge = (ushort)((load.LoadNumber > 0 && load.LoadNumber <= this.Occurency.Count) ? load.LoadNumber - 1 : 0);
				offset = (ushort)(cptCharge * this.Occurency.Offset);
			}

			return offset;
		}
	}
}
