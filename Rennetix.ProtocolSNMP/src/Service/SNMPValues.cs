/*
 * Keeps SNMP read results in two shapes. SNMPValues wraps a whole response's VariableCollection
 * and keeps one SNMPValue per variable, while SNMPValue wraps a single Variable. Both
 * UpdateWith(object) methods take a ResponseMessage and return false, with a logged error, when it
 * is null or holds no variables. Per-variable data reaches an SNMPValue through its UpdateWith
 * overload that takes a Variable. SNMPValue's Is* flags and Value read its _objectValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dart.Snmp;
using SimpleType = Dart.Snmp.SimpleType;
using log4net;
using Rennetix.Services;

namespace Rennetix.ProtocolSNMP.Service {
    public class SNMPValues : ISNMPValue {
        /// <summary>
        /// Stays null until the first successful UpdateWith, so RetrieveVariables returns null
        /// before then.
        /// </summary>
        VariableCollection _variables;
        List<SNMPValue> _snmpValues;
        ILog _log = LogManager.GetLogger(typeof(SNMPValues));

        public SNMPValues() {
            _snmpValues = new List<SNMPValue>();
        }

        public VariableCollection Variables {
            get { return _variables; }
            set { _variables = value; }
        }

        public List<SNMPValue> SnmpValues {
            get {
                // The setter accepts null, so the getter creates a new empty list on demand.
                if (_snmpValues == null) {
                    _snmpValues = new List<SNMPValue>();
                }
                return _snmpValues;
            }
            set { _snmpValues = value; }
        }

        public VariableCollection RetrieveVariables() {
            return _variables;
        }

        /// <summary>
        /// On a false return, _variables and the existing values keep their previous state.
        /// </summary>
        public bool UpdateWith(object new_info) {
            bool isVarCollectionValid = true;
            if (new_info != null) {
                ResponseMessage response = new_info as ResponseMessage;
                if (response.Variables != null && response.Variables.Count > 0) {
                    _variables = response.Variables;
                    // Once values exist, incoming variables are matched by Id, and unmatched ones
                    // are logged rather than added. For example, existing ids A and B with a
                    // response holding A and C updates A and logs index 1.
                    if (SnmpValues.Count > 0) {
                        for (int index = 0; index < _variables.Count; index++) {
                            SNMPValue existingValue = SnmpValues.FirstOrDefault(v => v.Variable.Id == _variables[index].Id);
                            if (existingValue != null) {
                                existingValue.UpdateWith(_variables[index]);
                            } else {
                                _log.ErrorFormat("There is no existing SNMPValue in my SNMPValues for this index of variable:{0}", index);
                            }
                        }
                    } else {
                        // On the first fill, one SNMPValue is created per variable, in response
                        // order.
                        for (int i = 0; i < _variables.Count; i++) {
                            //not already existing, create new SNMP values & add to list
                            SNMPValue value = new SNMPValue();
                            value.UpdateWith(_variables[i]);
                            SnmpValues.Add(value);
                        }
                    }
                } else {
                    isVarCollectionValid = false;
                    _log.ErrorFormat("There is no variables returned in the ResponseMessage");
                }
            } else {
                isVarCollectionValid = false;
                _log.ErrorFormat("SNMP protoValue read is null :");
            }
            return isVarCollectionValid;
        }
    }

    public partial class SNMPValue : ISNMPValue {
        byte[] _byteValue;
        Variable _variable;
        String _stringValue = String.Empty;
        /// <summary>
        /// Numeric fields start at 65535 (UInt16.MaxValue) until an update sets them.
        /// </summary>
        long _longValue = UInt16.MaxValue;
        UInt64 _uLongValue = UInt16.MaxValue;
        int _intValue = UInt16.MaxValue;
        /// <summary>
        /// Its runtime SimpleType kind drives the Is* flags: Opaque counts as string, UInteger as
        /// long, Counter64 as ulong and Integer as int.
        /// </summary>
        object _objectValue;
        ILog _log = LogManager.GetLogger(typeof(SNMPValue));

        public Variable Variable {
            get { return _variable; }
            set { _variable = value; }
        }

        public bool IsStringValue {
            get { return _objectValue is SimpleType.Opaque; }
        }

        public bool IsLongValue {
            get { return _objectValue is SimpleType.UInteger; }
        }

        public bool IsULongValue {
            get { return _objectValue is SimpleType.Counter64; }
        }

        public bool IsIntValue {
            get { return _objectValue is SimpleType.Integer; }
        }

        public String StringValue {
            get {
                return _stringValue;
            }
        }

        public long LongValue {
            get {
                return _longValue;
            }
        }

        public UInt64 ULongValue {
            get {
                return _uLongValue;
            }
        }

        public int IntValue {
            get {
                return _intValue;
            }
        }

        /// <summary>
        /// Builds a new one-element collection on every call.
        /// </summary>
        public VariableCollection RetrieveVariables() {
            VariableCollection myVars = new VariableCollection();
            myVars.Add(_variable);
            return myVars;
        }

        /// <summary>
        /// Uses only the first variable of the response and ignores the rest. Any object that is
        /// not a ResponseMessage returns false.
        /// </summary>
        public bool UpdateWith(object new_info) {
            bool isVarCollectionValid = true;
            ResponseMessage response = new_info as ResponseMessage;
            if (response != null) {
                if (response.Variables != null && response.Variables.Count > 0) {
                    isVarCollectionValid = UpdateWith(response.Variables[0]);
                } else {
                    isVarCollectionValid = false;
                    _log.ErrorFormat("There is no variables returned in the ResponseMessage");
                }
            } else {
                isVarCollectionValid = false;
                _log.ErrorFormat("SNMP protoValue read is null :");
            }
            return isVarCollectionValid;
        }

        /// <summary>
        /// The value returned is the stored _objectValue itself.
        /// </summary>
        public object Value {
            get {
                object obj = this.StringValue;
                if (this.IsIntValue) {
                    obj = this.IntValue;
                } else if (this.IsULongValue) {
                    obj = this.ULongValue;
                } else if (this.IsLongValue) {
                    obj = this.LongValue;
                }
                 
                return _objectValue;
            }
        }

        /// <summary>
        /// Needs _objectValue to have been set by an update first.
        /// </summary>
        public override string ToString() {
            return _objectValue.ToString();
        }
    }
}
