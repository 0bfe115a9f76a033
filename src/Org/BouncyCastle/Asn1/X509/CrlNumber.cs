/*
 * Represents a CRL number, the ASN.1 INTEGER shown in the class comment, as a subclass of
 * DerInteger that adds no fields, so all state lives in the base object set by the constructor.
 * The Number property and many accessors either return the inherited PositiveValue or pass through
 * the result of an inherited method. The string methods each join a fixed text with one of these
 * values, so every output depends only on the integer given at construction.
 */
using System;
using Org.BouncyCastle.Math;
namespace Org.BouncyCastle.Asn1.X509
{
    /**
	 * The CRLNumber object.
	 * <pre>
	 * CRLNumber::= INTEGER(0..MAX)
	 * </pre>
	 */
    public class CrlNumber
		: DerInteger
	{
        /// <summary>
        /// Returns the inherited method's result unchanged; this class caches nothing, so each call
        /// asks the base object again.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue1()
        {
            return base.__BB_OBFUSCATOR_ABBAB();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue2()
        {
            return base.__BB_OBFUSCATOR_AABB();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue3()
        {
            return base.__BB_OBFUSCATOR_AABB();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue4()
        {
            return base.__BB_OBFUSCATOR_ABBAB();
        }
        /// <summary>
        /// String concatenation turns the BigInteger into its decimal text through ToString, and
        /// GetNumberValue12 itself only forwards to a base method.
        /// </summary>
        public override string __BB_OBFUSCATOR_ABABB()
        {
            return "Powerups/Double powerup" + this.GetNumberValue12();
        }
        /// <summary>
        /// Returns PositiveValue, the same source as the Number property, so the two always give
        /// the same result.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue5()
        {
            return PositiveValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue6()
        {
            return PositiveValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue7()
        {
            return base.__BB_OBFUSCATOR_BBBB();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue8()
        {
            return base.__BB_OBFUSCATOR_AABB();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue9()
        {
            return base.__BB_OBFUSCATOR_BBBB();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue10()
        {
            return base.__BB_OBFUSCATOR_BBBB();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue11()
        {
            return base.__BB_OBFUSCATOR_BBBB();
        }
        /// <summary>
        /// The constructor hands the value straight to DerInteger and does no range check of its
        /// own, so whatever the base accepts becomes this CRL number.
        /// </summary>
        public CrlNumber(
			BigInteger number) : base(number)
		{
		}
        /// <summary>
        /// Number reads PositiveValue on each call, so this text tracks the base value rather than
        /// a stored copy.
        /// </summary>
        public override string __BB_OBFUSCATOR_ABBBB()
        {
            return "SHA224" + this.Number;
        }
        public override string __BB_OBFUSCATOR_BBAAB()
        {
            // Goes through GetNumberValue5, which also returns PositiveValue, so its numeric part
            // matches Number.
            return "az" + this.GetNumberValue5();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue12()
        {
            return base.__BB_OBFUSCATOR_ABBAB();
        }
        /// <summary>
        /// Readable form used in logs and debugging; if Number yields 42, the result is "CRLNumber:
        /// 42".
        /// </summary>
        public override string ToString()
		{
			return "CRLNumber: " + Number;
		}
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue13()
        {
            return PositiveValue;
        }
        /// <summary>
        /// Read-only and computed on every get from the inherited PositiveValue, with no setter or
        /// backing field here.
        /// </summary>
        public BigInteger Number
		{
			get { return PositiveValue; }
		}
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue14()
        {
            return base.__BB_OBFUSCATOR_AABB();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue15()
        {
            return PositiveValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue16()
        {
            return base.__BB_OBFUSCATOR_AABB();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue17()
        {
            return base.__BB_OBFUSCATOR_ABBAB();
        }
        /// <summary>
        /// GetNumberValue11 forwards to an inherited method, so the suffix is whatever that method
        /// returns.
        /// </summary>
        public override string __BB_OBFUSCATOR_AABBB()
        {
            return "/EAX" + this.GetNumberValue11();
        }
        /// <summary>
        /// Being virtual, a subclass can replace this text; the number part comes from
        /// GetNumberValue3, a pass-through to the base.
        /// </summary>
        public virtual string DescribeRoomCallback()
        {
            return "RealTimeEventListenerHelper#InternalOnRoomConnectedSetChangedCallback" + this.GetNumberValue3();
        }
        /// <summary>
        /// Appends GetNumberValue14, which forwards to the same inherited method as GetNumberValue2
        /// and GetNumberValue3.
        /// </summary>
        public override string __BB_OBFUSCATOR_AABAB()
        {
            return "Exactly one of the field elements is null" + this.GetNumberValue14();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue18()
        {
            return base.__BB_OBFUSCATOR_AABB();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue19()
        {
            return base.__BB_OBFUSCATOR_ABBAB();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue20()
        {
            return base.__BB_OBFUSCATOR_ABBAB();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue21()
        {
            return base.__BB_OBFUSCATOR_BBBB();
        }
        /// <summary>
        /// Virtual as well, and its suffix comes from GetNumberValue16, another direct forward to a
        /// base method.
        /// </summary>
        public virtual string DescribeSigningKey()
        {
            return "GOST3410 public key required for signing" + this.GetNumberValue16();
        }
        /// <summary>
        /// Like GetNumberValue7 and GetNumberValue9 through GetNumberValue11, this forwards to the
        /// same inherited method without changing its result.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public Org.BouncyCastle.Math.BigInteger GetNumberValue22()
        {
            return base.__BB_OBFUSCATOR_BBBB();
        }
    }
}
