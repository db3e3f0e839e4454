// Stand-in for the Dart.Snmp library: version and SNMPv3 security settings. The version and the
// protocols take any enum by its numeric value (callers assign their own enums); SNMPv3 itself is
// not carried out by this replacement.
using System;
using System.Collections.Generic;

namespace Dart.Snmp
{
    /// <summary>Version number as sent: 0 for v1, 1 for v2c, 3 for v3.</summary>
    public struct SnmpVersion
    {
        public SnmpVersion(int value) { Value = value; }

        public int Value { get; }

        public static implicit operator SnmpVersion(Enum value) => new SnmpVersion(Convert.ToInt32(value));
        public static bool operator ==(SnmpVersion a, SnmpVersion b) => a.Value == b.Value;
        public static bool operator !=(SnmpVersion a, SnmpVersion b) => a.Value != b.Value;
        public override bool Equals(object other) => other is SnmpVersion v && v.Value == Value;
        public override int GetHashCode() => Value;
        public override string ToString() => Value.ToString();
    }

    /// <summary>0 none, 1 MD5, 2 SHA.</summary>
    public struct AuthenticationProtocol
    {
        public static readonly AuthenticationProtocol None = new AuthenticationProtocol(0);

        public AuthenticationProtocol(int value) { Value = value; }

        public int Value { get; }

        public static implicit operator AuthenticationProtocol(Enum value) => new AuthenticationProtocol(Convert.ToInt32(value));
    }

    /// <summary>0 none, 1 DES, 2 3DES, 3 AES-128, 4 AES-192, 5 AES-256.</summary>
    public struct PrivacyProtocol
    {
        public static readonly PrivacyProtocol None = new PrivacyProtocol(0);

        public PrivacyProtocol(int value) { Value = value; }

        public int Value { get; }

        public static implicit operator PrivacyProtocol(Enum value) => new PrivacyProtocol(Convert.ToInt32(value));
    }

    public class Security
    {
        public string Username { get; set; }
        public string AuthenticationPassword { get; set; }
        public AuthenticationProtocol AuthenticationProtocol { get; set; }
        public string PrivacyPassword { get; set; }
        public PrivacyProtocol PrivacyProtocol { get; set; }
    }

    public class Passwords
    {
        public Passwords(string authenticationPassword, AuthenticationProtocol authenticationProtocol, string privacyPassword, PrivacyProtocol privacyProtocol)
        {
            AuthenticationPassword = authenticationPassword;
            AuthenticationProtocol = authenticationProtocol;
            PrivacyPassword = privacyPassword;
            PrivacyProtocol = privacyProtocol;
        }

        public string AuthenticationPassword { get; }
        public AuthenticationProtocol AuthenticationProtocol { get; }
        public string PrivacyPassword { get; }
        public PrivacyProtocol PrivacyProtocol { get; }
    }

    /// <summary>An SNMPv3 agent's users and their passwords, by user name.</summary>
    public class AuthoritativeEngine
    {
        public Dictionary<string, Passwords> Users { get; } = new Dictionary<string, Passwords>();
    }
}
