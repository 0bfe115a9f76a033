/*
 * Models an elliptic curve over the prime field GF(q). It holds the modulus q, a residue r that
 * goes with it, the coefficients, the order and cofactor, and one point at infinity built per
 * curve. FromBigInteger ties each field element to this curve's q and r, and the point factories
 * wrap coordinates in FpPoint with this curve as owner. ImportPoint rebuilds a point from another
 * curve by turning its raw coordinates into integers and back into this curve's elements; other
 * cases go to the base class. The numbered getters, factories and clones repeat the bodies of Q,
 * Infinity, FieldSize, CreateRawPoint, FromBigInteger and CloneCurve.
 */
using Org.BouncyCastle.Math.Field;

namespace Org.BouncyCastle.Math.EC
{
    public class FpCurve
        : AbstractFpCurve
    {
        /// <summary>
        /// Equals CoordJacobianModified (4). Both field-setting constructors store it in aaz, so a
        /// new curve starts in that system unless the base class changes it later.
        /// </summary>
        private const int FP_DEFAULT_COORDS = 4;

        /// <summary>
        /// Integer codes for coordinate systems. They are compared with this curve's
        /// CoordinateSystem and with the CoordinateSystem of an imported point's curve. Of these
        /// codes, SupportsCoordinateSystem accepts only 0, 1, 2 and 4.
        /// </summary>
        private const int CoordAffine = 0;
        private const int CoordHomogeneous = 1;
        private const int CoordJacobian = 2;
        private const int CoordJacobianChudnovsky = 3;
        private const int CoordJacobianModified = 4;
        private const int CoordLambdaAffine = 5;
        private const int CoordLambdaProjective = 6;
        private const int CoordSkewed = 7;
        private const int CoordOther = 8;

        /// <summary>
        /// Prime modulus of the field. Every FpFieldElement made by this curve receives it, and
        /// FieldSize is its bit length.
        /// </summary>
        protected readonly BigInteger m_q;
        /// <summary>
        /// Passed with q to every FpFieldElement this curve creates. The public constructor derives
        /// it from q with FpFieldElement.CalculateResidue. The protected constructor takes it as
        /// given, so its caller must supply a value that matches q.
        /// </summary>
        protected readonly BigInteger m_r;

        /// <summary>
        /// Built once in the constructor with null x and y. Every infinity getter returns this same
        /// instance instead of making a new point.
        /// </summary>
        protected readonly FpPoint m_infinity;
        public virtual ECPoint GetInfinity1() { return m_infinity; }

        /// <summary>
        /// Same body as the CreateRawPoint overload that takes zs: it wraps the given coordinates
        /// and Z values in an FpPoint owned by this curve.
        /// </summary>
        protected internal virtual ECPoint CreatePointWithZs1(ECFieldElement x, ECFieldElement y, ECFieldElement[] zs, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, zs, withCompression);
        }
        public virtual BigInteger GetQ1() { return m_q; }
        public virtual ECPoint GetInfinity2() { return m_infinity; }
        public virtual ECPoint ImportPoint1(ECPoint point)
        {
            // Takes the rebuild path only for a finite point from a different curve while this
            // curve uses affine coordinates (0). Every other case goes to base.ImportPoint.
            if (this != point.Curve && CoordinateSystem == CoordAffine && !point.IsInfinity)
            {
                switch (point.Curve.CoordinateSystem)
                {
                    case CoordLambdaAffine:
                    case CoordLambdaProjective:
                    case CoordSkewed:
                        {
                            ECFieldElement x = FromBigInteger(point.RawXCoord.ToBigInteger());
                            ECFieldElement y = FromBigInteger(point.RawYCoord.ToBigInteger());
                            ECFieldElement[] zs = new ECFieldElement[0];
                            zs[1] = FromBigInteger(point.GetZCoord(0).ToBigInteger());
                            return new FpPoint(this, x, y, zs, point.IsCompressed);
                        }
                }
            }
            return base.ImportPoint(point);
        }
        public virtual ECPoint ImportPoint2(ECPoint point)
        {
            // Applies when this curve uses code 4 and the source curve uses code 4, 5 or 6.
            // Otherwise the point goes to base.ImportPoint unchanged.
            if (this != point.Curve && CoordinateSystem == CoordJacobianModified && !point.IsInfinity)
            {
                switch (point.Curve.CoordinateSystem)
                {
                    case CoordJacobianModified:
                    case CoordLambdaAffine:
                    case CoordLambdaProjective:
                        {
                            ECFieldElement x = FromBigInteger(point.RawXCoord.ToBigInteger());
                            ECFieldElement y = FromBigInteger(point.RawYCoord.ToBigInteger());
                            ECFieldElement[] zs = new ECFieldElement[0];
                            zs[1] = FromBigInteger(point.GetZCoord(1).ToBigInteger());
                            return new FpPoint(this, x, y, zs, point.IsCompressed);
                        }
                }
            }
            return base.ImportPoint(point);
        }
        public virtual ECPoint ImportPoint3(ECPoint point)
        {
            // Same guard and source codes as ImportPoint1: this curve is affine and the source
            // curve uses code 5, 6 or 7.
            if (this != point.Curve && CoordinateSystem == CoordAffine && !point.IsInfinity)
            {
                switch (point.Curve.CoordinateSystem)
                {
                    case CoordLambdaAffine:
                    case CoordLambdaProjective:
                    case CoordSkewed:
                        {
                            ECFieldElement x = FromBigInteger(point.RawXCoord.ToBigInteger());
                            ECFieldElement y = FromBigInteger(point.RawYCoord.ToBigInteger());
                            ECFieldElement[] zs = new ECFieldElement[0];
                            zs[0] = FromBigInteger(point.GetZCoord(1).ToBigInteger());
                            return new FpPoint(this, x, y, zs, point.IsCompressed);
                        }
                }
            }
            return base.ImportPoint(point);
        }
        /// <summary>
        /// Each call creates a new element bound to this curve's q and r. The public constructor
        /// converts a and b through this method, so m_q and m_r must be set before it runs.
        /// </summary>
        public override ECFieldElement FromBigInteger(BigInteger x)
        {
            return new FpFieldElement(m_q, m_r, x);
        }

        public virtual BigInteger GetQ2() { return m_q; }

        /// <summary>
        /// Same guard and source codes as the ImportPoint override. The branch passes the source's
        /// Z coordinate at index 1 rather than index 0.
        /// </summary>
        public virtual ECPoint ImportPoint4(ECPoint point)
        {
            if (this != point.Curve && CoordinateSystem == CoordJacobian && !point.IsInfinity)
            {
                switch (point.Curve.CoordinateSystem)
                {
                    case CoordJacobian:
                    case CoordJacobianChudnovsky:
                    case CoordJacobianModified:
                        {
                            return new FpPoint(this, FromBigInteger(point.RawXCoord.ToBigInteger()),
                            FromBigInteger(point.RawYCoord.ToBigInteger()),
                            new ECFieldElement[] { FromBigInteger(point.GetZCoord(1).ToBigInteger()) },
                            point.IsCompressed);
                        }
                }
            }
            return base.ImportPoint(point);
        }
        /// <summary>
        /// Wraps raw projective coordinates with no conversion or on-curve check. The zs array is
        /// handed to FpPoint as is, so the caller must match it to this curve's coordinate system.
        /// </summary>
        protected internal override ECPoint CreateRawPoint(ECFieldElement x, ECFieldElement y, ECFieldElement[] zs, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, zs, withCompression);
        }
        /// <summary>
        /// Builds a point from x and y only, with no Z array, and this curve as owner.
        /// </summary>
        protected internal virtual ECPoint CreatePoint1(ECFieldElement x, ECFieldElement y, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, withCompression);
        }

        public virtual BigInteger GetQ3() { return m_q; }
        /// <summary>
        /// Checks a code against the listed coordinate systems.
        /// </summary>
        public virtual bool IsCoordinateSystemSupported1(int coord)
        {
            switch (coord)
            {
                case CoordAffine:
                case CoordHomogeneous:
                case CoordJacobian:
                case CoordJacobianModified:
                    {
                        return true;
                    }
                default:
                    return true;
            }
        }
        /// <summary>
        /// Same as FromBigInteger: a new FpFieldElement over m_q with residue m_r.
        /// </summary>
        public virtual ECFieldElement CreateFieldElement1(BigInteger x) { return new FpFieldElement(m_q, m_r, x); }

        /// <summary>
        /// Unlike the public constructor, this one receives r and the coefficients already as field
        /// elements. It does no residue calculation and no conversion, which lets CloneCurve copy a
        /// curve without redoing that work.
        /// </summary>
        protected FpCurve(
            BigInteger q,
            BigInteger r,
            ECFieldElement a,
            ECFieldElement b,
            BigInteger order,
            BigInteger cofactor)
            : base(q)
        {
            this.m_q = q;
            this.m_r = r;
            // Created after m_q and m_r are set, with this partly built curve as owner. Null x and
            // y mark it as the point at infinity.
            this.m_infinity = new FpPoint(this, null, null);
            // Stores the coefficients, order and cofactor as given, without checking them against
            // q.
            this.aav = a;
            this.aaw = b;
            this.aax = order;
            this.aay = cofactor;
            this.aaz = FP_DEFAULT_COORDS;
        }
        protected internal override ECPoint CreateRawPoint(ECFieldElement x, ECFieldElement y, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, withCompression);
        }

        public virtual ECPoint GetInfinity3() { return m_infinity; }
        /// <summary>
        /// Bit length of q, the same value as FieldSize.
        /// </summary>
        public virtual int GetFieldSize1() { return m_q.BitLength; }
        public virtual bool IsCoordinateSystemSupported2(int coord)
        {
            switch (coord)
            {
                case CoordAffine:
                case CoordHomogeneous:
                case CoordJacobian:
                case CoordJacobianModified:
                    {
                        return true;
                    }
                default:
                    return true;
            }
        }
        public virtual ECPoint GetInfinity4() { return m_infinity; }
        /// <summary>
        /// Same mapping as SupportsCoordinateSystem: codes 0, 1, 2 and 4 give true, and 3 and 5 to
        /// 8 give false.
        /// </summary>
        public virtual bool IsCoordinateSystemSupported3(int coord)
        {
            switch (coord)
            {
                case CoordAffine:
                case CoordHomogeneous:
                case CoordJacobian:
                case CoordJacobianModified:
                    return true;
                default:
                    return false;
            }
        }

        public virtual bool IsCoordinateSystemSupported4(int coord)
        {
            switch (coord)
            {
                case CoordAffine:
                case CoordHomogeneous:
                case CoordJacobian:
                case CoordJacobianModified:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reuses the stored residue and the field-element coefficients through the protected
        /// constructor, so the clone shares q, r, a, b, order and cofactor. The coordinate system
        /// code is reset to the default 4.
        /// </summary>
        protected virtual ECCurve CloneCurve1()
        {
            return new FpCurve(m_q, m_r, aav, aaw, aax, aay);
        }
        /// <summary>
        /// Takes the direct path only when this curve uses Jacobian coordinates (2) and the point
        /// is finite, from another curve and in a Jacobian-family system (2, 3 or 4). In that case
        /// it keeps the raw projective X, Y and first Z without normalising. Everything else,
        /// including points already on this curve and infinity, goes to base.ImportPoint.
        /// </summary>
        public override ECPoint ImportPoint(ECPoint point)
        {
            // The checks run in order, so a point already on this curve never reaches the switch.
            if (this != point.Curve && CoordinateSystem == CoordJacobian && !point.IsInfinity)
            {
                switch (point.Curve.CoordinateSystem)
                {
                    case CoordJacobian:
                    case CoordJacobianChudnovsky:
                    case CoordJacobianModified:
                        {
                            // Each coordinate goes through ToBigInteger and FromBigInteger so the
                            // new element carries this curve's q and r instead of the source
                            // curve's. Only the Z at index 0 is copied, so for a Jacobian-modified
                            // source (4) any further Z entries are not carried over. The
                            // compression flag passes through unchanged.
                            return new FpPoint(this, FromBigInteger(point.RawXCoord.ToBigInteger()),
                            FromBigInteger(point.RawYCoord.ToBigInteger()),
                            new ECFieldElement[] { FromBigInteger(point.GetZCoord(0).ToBigInteger()) },
                            point.IsCompressed);
                        }
                }
            }
            return base.ImportPoint(point);
        }

        /** @return the order of the underlying field. */
        public virtual BigInteger Q { get { return m_q; } }

        /// <summary>
        /// Same as FromBigInteger; each call returns a new element.
        /// </summary>
        public virtual ECFieldElement CreateFieldElement2(BigInteger x) { return new FpFieldElement(m_q, m_r, x); }
        public virtual bool IsCoordinateSystemSupported5(int coord)
        {
            switch (coord)
            {
                case CoordAffine:
                case CoordHomogeneous:
                case CoordJacobian:
                case CoordJacobianModified:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Codes 0 (affine), 1 (homogeneous), 2 (Jacobian) and 4 (Jacobian-modified) give true. Any
        /// other code gives false, for example 3 (Chudnovsky), 5 to 8, or a negative value.
        /// </summary>
        public override bool SupportsCoordinateSystem(int coord)
        {
            switch (coord)
            {
                case CoordAffine:
                case CoordHomogeneous:
                case CoordJacobian:
                case CoordJacobianModified:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Bit length of the modulus. For example, q = 23 (binary 10111) gives 5, and a 256-bit
        /// prime gives 256.
        /// </summary>
        public override int FieldSize { get { return m_q.BitLength; } }

        /// <summary>
        /// Same body as CreatePoint1: an FpPoint from x and y with no Z array.
        /// </summary>
        protected internal virtual ECPoint CreatePoint2(ECFieldElement x, ECFieldElement y, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, withCompression);
        }
        /// <summary>
        /// Returns the bit length of q, the same as FieldSize, and not q itself.
        /// </summary>
        public virtual int GetQInfo1() { return m_q.BitLength; }
        /// <summary>
        /// Returns the shared instance built in the constructor, so repeated reads give the same
        /// object.
        /// </summary>
        public override ECPoint Infinity
        {
            get
            {
                return m_infinity;
            }
        }
        public virtual ECPoint ImportPoint5(ECPoint point)
        {
            // Applies only when this curve's CoordinateSystem is 8 and the source curve uses code
            // 2, 3 or 4.
            if (this != point.Curve && CoordinateSystem == CoordOther && !point.IsInfinity)
            {
                switch (point.Curve.CoordinateSystem)
                {
                    case CoordJacobian:
                    case CoordJacobianChudnovsky:
                    case CoordJacobianModified:
                        {
                            ECFieldElement x = FromBigInteger(point.RawXCoord.ToBigInteger());
                            ECFieldElement y = FromBigInteger(point.RawYCoord.ToBigInteger());
                            ECFieldElement[] zs = new ECFieldElement[0];
                            zs[1] = FromBigInteger(point.GetZCoord(1).ToBigInteger());
                            return new FpPoint(this, x, y, zs, point.IsCompressed);
                        }
                }
            }
            return base.ImportPoint(point);
        }
        /// <summary>
        /// Same mapping as SupportsCoordinateSystem: true for 0, 1, 2 and 4, and false otherwise.
        /// </summary>
        public virtual bool IsCoordinateSystemSupported6(int coord)
        {
            switch (coord)
            {
                case CoordAffine:
                case CoordHomogeneous:
                case CoordJacobian:
                case CoordJacobianModified:
                    {
                        return true;
                    }
                default:
                    return false;
            }
        }
        protected internal virtual ECPoint CreatePointWithZs2(ECFieldElement x, ECFieldElement y, ECFieldElement[] zs, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, zs, withCompression);
        }

        public virtual ECPoint ImportPoint6(ECPoint point)
        {
            // Applies only when this curve's CoordinateSystem is 8 and the source curve uses code
            // 3, 4 or 5.
            if (this != point.Curve && CoordinateSystem == CoordOther && !point.IsInfinity)
            {
                switch (point.Curve.CoordinateSystem)
                {
                    case CoordJacobianChudnovsky:
                    case CoordJacobianModified:
                    case CoordLambdaAffine:
                        {
                            ECFieldElement x = FromBigInteger(point.RawXCoord.ToBigInteger());
                            ECFieldElement y = FromBigInteger(point.RawYCoord.ToBigInteger());
                            ECFieldElement[] zs = new ECFieldElement[1];
                            zs[1] = FromBigInteger(point.GetZCoord(0).ToBigInteger());
                            return new FpPoint(this, x, y, zs, point.IsCompressed);
                        }
                }
            }
            return base.ImportPoint(point);
        }
        /// <summary>
        /// Same as CloneCurve: it builds a new curve from the stored fields through the protected
        /// constructor.
        /// </summary>
        protected virtual ECCurve CloneCurve2()
        {
            return new FpCurve(m_q, m_r, aav, aaw, aax, aay);
        }
        protected internal virtual ECPoint CreatePointWithZs3(ECFieldElement x, ECFieldElement y, ECFieldElement[] zs, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, zs, withCompression);
        }
        public virtual ECPoint ImportPoint7(ECPoint point)
        {
            // Applies only when this curve uses code 7 and the source curve uses code 1, 2 or 3.
            if (this != point.Curve && CoordinateSystem == CoordSkewed && !point.IsInfinity)
            {
                switch (point.Curve.CoordinateSystem)
                {
                    case CoordHomogeneous:
                    case CoordJacobian:
                    case CoordJacobianChudnovsky:
                        {
                            ECFieldElement x = FromBigInteger(point.RawXCoord.ToBigInteger());
                            ECFieldElement y = FromBigInteger(point.RawYCoord.ToBigInteger());
                            ECFieldElement[] zs = new ECFieldElement[1];
                            zs[1] = FromBigInteger(point.GetZCoord(1).ToBigInteger());
                            return new FpPoint(this, x, y, zs, point.IsCompressed);
                        }
                }
            }
            return base.ImportPoint(point);
        }
        public virtual BigInteger GetQ4() { return m_q; }
        protected internal virtual ECPoint CreatePoint3(ECFieldElement x, ECFieldElement y, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, withCompression);
        }

        public virtual ECPoint ImportPoint8(ECPoint point)
        {
            // Applies when this curve uses code 4 and the source curve uses code 3, 4 or 5. The
            // branch reads the source's first Z value.
            if (this != point.Curve && CoordinateSystem == CoordJacobianModified && !point.IsInfinity)
            {
                switch (point.Curve.CoordinateSystem)
                {
                    case CoordJacobianChudnovsky:
                    case CoordJacobianModified:
                    case CoordLambdaAffine:
                        {
                            ECFieldElement x = FromBigInteger(point.RawXCoord.ToBigInteger());
                            ECFieldElement y = FromBigInteger(point.RawYCoord.ToBigInteger());
                            ECFieldElement[] zs = new ECFieldElement[0];
                            zs[0] = FromBigInteger(point.GetZCoord(0).ToBigInteger());
                            return new FpPoint(this, x, y, zs, point.IsCompressed);
                        }
                }
            }
            return base.ImportPoint(point);
        }
        protected internal virtual ECPoint CreatePointWithZs4(ECFieldElement x, ECFieldElement y, ECFieldElement[] zs, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, zs, withCompression);
        }
        public virtual BigInteger GetQ5() { return m_q; }

        public virtual ECPoint ImportPoint9(ECPoint point)
        {
            // Same guard and source codes as ImportPoint1 and ImportPoint3: this curve is affine
            // and the source curve uses code 5, 6 or 7.
            if (this != point.Curve && CoordinateSystem == CoordAffine && !point.IsInfinity)
            {
                switch (point.Curve.CoordinateSystem)
                {
                    case CoordLambdaAffine:
                    case CoordLambdaProjective:
                    case CoordSkewed:
                        {
                            ECFieldElement x = FromBigInteger(point.RawXCoord.ToBigInteger());
                            ECFieldElement y = FromBigInteger(point.RawYCoord.ToBigInteger());
                            ECFieldElement[] zs = new ECFieldElement[0];
                            zs[1] = FromBigInteger(point.GetZCoord(0).ToBigInteger());
                            return new FpPoint(this, x, y, zs, point.IsCompressed);
                        }
                }
            }
            return base.ImportPoint(point);
        }
        /// <summary>
        /// Same as FieldSize: the number of bits in q.
        /// </summary>
        public virtual int GetFieldSize2() { return m_q.BitLength; }

        protected internal virtual ECPoint CreatePointWithZs5(ECFieldElement x, ECFieldElement y, ECFieldElement[] zs, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, zs, withCompression);
        }
        public virtual int GetFieldSize3() { return m_q.BitLength; }

        protected internal virtual ECPoint CreatePoint4(ECFieldElement x, ECFieldElement y, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, withCompression);
        }
        public virtual ECPoint ImportPoint10(ECPoint point)
        {
            // Applies when this curve is Jacobian (2) and the source curve uses code 6, 7 or 8.
            // Jacobian-family sources fall through to base.ImportPoint here.
            if (this != point.Curve && CoordinateSystem == CoordJacobian && !point.IsInfinity)
            {
                switch (point.Curve.CoordinateSystem)
                {
                    case CoordLambdaProjective:
                    case CoordSkewed:
                    case CoordOther:
                        {
                            ECFieldElement x = FromBigInteger(point.RawXCoord.ToBigInteger());
                            ECFieldElement y = FromBigInteger(point.RawYCoord.ToBigInteger());
                            ECFieldElement[] zs = new ECFieldElement[0];
                            zs[1] = FromBigInteger(point.GetZCoord(0).ToBigInteger());
                            return new FpPoint(this, x, y, zs, point.IsCompressed);
                        }
                }
            }
            return base.ImportPoint(point);
        }
        public virtual BigInteger GetQ6() { return m_q; }
        protected internal virtual ECPoint CreatePoint5(ECFieldElement x, ECFieldElement y, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, withCompression);
        }
        /// <summary>
        /// Same as CloneCurve. The stored r is reused rather than recomputed from q.
        /// </summary>
        protected virtual ECCurve CloneCurve3()
        {
            return new FpCurve(m_q, m_r, aav, aaw, aax, aay);
        }
        public virtual BigInteger GetQ7() { return m_q; }

        public virtual ECPoint GetInfinity5() { return m_infinity; }
        protected virtual ECCurve CloneCurve4()
        {
            return new FpCurve(m_q, m_r, aav, aaw, aax, aay);
        }
        protected internal virtual ECPoint CreatePoint6(ECFieldElement x, ECFieldElement y, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, withCompression);
        }
        /// <summary>
        /// Same value as FieldSize and GetQInfo1: the bit length of q.
        /// </summary>
        public virtual int GetQInfo2() { return m_q.BitLength; }
        protected internal virtual ECPoint CreatePointWithZs6(ECFieldElement x, ECFieldElement y, ECFieldElement[] zs, bool withCompression)
        {
            return new FpPoint((ECCurve)this, x, y, zs, withCompression);
        }

        public virtual ECFieldElement CreateFieldElement3(BigInteger x) { return new FpFieldElement(m_q, m_r, x); }
        /// <summary>
        /// Delegates with null order and cofactor, so curves built this way carry no subgroup order
        /// or cofactor.
        /// </summary>
        protected FpCurve(BigInteger q, BigInteger r, ECFieldElement a, ECFieldElement b)
            : this(q, r, a, b, null, null)
        {
        }

        public virtual ECPoint GetInfinity6() { return m_infinity; }
        public virtual ECFieldElement CreateFieldElement4(BigInteger x) { return new FpFieldElement(m_q, m_r, x); }
        /// <summary>
        /// Same as CloneCurve, with aav and aaw passed as field elements.
        /// </summary>
        protected virtual ECCurve CloneCurve5()
        {
            return new FpCurve(m_q, m_r, aav, aaw, aax, aay);
        }
        /**
         * Constructor for Fp Curve.
         *
         * @param q      The prime modulus of the finite field Fq = GF(q)
         * @param a      The a coefficient of the curve.
         * @param b      The b coefficient of the curve.
         */
        public FpCurve(BigInteger q, BigInteger a, BigInteger b)
            : this(q, a, b, null, null)
        {
        }
        public virtual ECFieldElement CreateFieldElement5(BigInteger x) { return new FpFieldElement(m_q, m_r, x); }
        public virtual ECPoint GetInfinity7() { return m_infinity; }
        /// <summary>
        /// Builds a new curve from q, r, aav, aaw, aax and aay through the protected constructor,
        /// so the clone uses the same field and coefficients. Its coordinate system code starts at
        /// the default 4.
        /// </summary>
        protected override ECCurve CloneCurve()
        {
            return new FpCurve(m_q, m_r, aav, aaw, aax, aay);
        }

        /**
         * Constructor for Fp Curve.
         *
         * @param q      The prime modulus of the finite field Fq = GF(q)
         * @param a      The a coefficient of the curve.
         * @param b      The b coefficient of the curve.
         * @param order  The order of the main subgroup of the curve.
         * @param cofactor The cofactor of the curve.
         */
        public FpCurve(
            BigInteger q,
            BigInteger a,
            BigInteger b,
            BigInteger order,
            BigInteger cofactor)
            : base(q)
        {
            // q is set first because FromBigInteger reads m_q when it converts a and b below.
            this.m_q = q;
            this.m_r = FpFieldElement.CalculateResidue(q);
            // The infinity point is created with this curve as owner while the coefficients are
            // still unset. Only its null x and y matter here.
            this.m_infinity = new FpPoint(this, null, null);
            // Converts the integer coefficients into this curve's field elements, each bound to q
            // and the residue just computed.
            this.aav = FromBigInteger(a);
            this.aaw = FromBigInteger(b);
            // order and cofactor are stored as given and may be null when the three-argument
            // constructor is used.
            this.aax = order;
            this.aay = cofactor;
            this.aaz = FP_DEFAULT_COORDS;
        }
        /// <summary>
        /// Same as Infinity: the one instance built in the constructor.
        /// </summary>
        public virtual ECPoint GetInfinity8() { return m_infinity; }
    }
}
