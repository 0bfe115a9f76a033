/*
 * Writes ASN.1 values to a wrapped stream by letting each value encode itself against this writer.
 * Every one-argument write override here follows one shape: a null argument leads to a
 * null-handling call, an Asn1Object calls its own Encode with this stream, any other Asn1Encodable
 * is first turned into its Asn1Object with ToAsn1Object, and anything else raises IOException. The
 * overrides differ only in which member handles null and in the exception message. Five of them,
 * WriteObject included, call WriteNull directly. Because Encode receives this instance, nested
 * elements are written back through the same writer and the same underlying stream.
 */
using System;
using System.IO;

namespace Org.BouncyCastle.Asn1
{
    public class Asn1OutputStream : DerOutputStream
    {
        /// <summary>
        /// On null this calls a parameterless member that is not declared in this class, so it
        /// comes from the base writer. Four other overrides below share that call, so changing what
        /// null produces here means changing that inherited member rather than this branch.
        /// </summary>
        public override void __BB_OBFUSCATOR_AAAB(object A)
        {
            // The null test runs first. An is-check on null is false, so without this branch a
            // null argument would fall through to the IOException.
            if (A == null) {
                __BB_OBFUSCATOR_ABBAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                // Reached for any non-null value that is neither an Asn1Object nor an
                // Asn1Encodable, such as a plain string or int. This method has written nothing to
                // the stream by then.
                throw new IOException(". Smothering to avoid passing exception into Native: ");
            }
        }

        /// <summary>
        /// Null goes to a different inherited parameterless call than the one in the override
        /// above. Six overrides in this class share this target.
        /// </summary>
        public override void __BB_OBFUSCATOR_BBAB(object A)
        {
            if (A == null) {
                // This argument-free call does not re-enter the same-named one-argument override
                // declared below. Overload resolution picks the parameterless inherited member.
                __BB_OBFUSCATOR_BAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("action");
            }
        }

        /// <summary>
        /// Null here goes to a third parameterless target, shared with two later overrides. The
        /// type dispatch is the same as in every other writer in the class.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAAAB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_ABAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("getAssets");
            }
        }

        /// <summary>
        /// One of the five overrides whose null case calls WriteNull directly. A null argument
        /// therefore still reaches the output path instead of being rejected.
        /// </summary>
        public override void __BB_OBFUSCATOR_BBBBB(object A)
        {
            if (A == null) {
                WriteNull();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                // Thrown only after both type tests fail. If ToAsn1Object or Encode throws for an
                // Asn1Encodable, that exception propagates as is and is not turned into this
                // IOException.
                throw new IOException("Porter");
            }
        }

        /// <summary>
        /// Belongs to the group of six that share one null target. The Asn1Object test comes before
        /// the Asn1Encodable test, so a value already in ASN.1 object form encodes without a
        /// conversion step.
        /// </summary>
        public override void __BB_OBFUSCATOR_AAAAAB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("sect233k1");
            }
        }

        /// <summary>
        /// Same null target and dispatch as the override above. Only the exception message differs.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABABB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("packet.Attachments are null!");
            }
        }

        /// <summary>
        /// Marked obsolete, so callers get a compiler warning pointing them to the Asn1Encodable
        /// overload. The body still accepts any object.
        /// </summary>
        [Obsolete("Use version taking an Asn1Encodable arg instead")]
        public override void WriteObject(object ob)
        {
            // Null is handed to WriteNull rather than rejected. For example, WriteObject(null)
            // goes through WriteNull, while WriteObject("x") throws IOException.
            if (ob == null) {
                WriteNull();
            } else if (ob is Asn1Object) {
                ((Asn1Object)ob).Encode(this);
            } else if (ob is Asn1Encodable) {
                ((Asn1Encodable)ob).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("object not Asn1Encodable");
            }
        }

        /// <summary>
        /// Null goes to a parameterless inherited member that five overrides in this class share.
        /// </summary>
        public override void __BB_OBFUSCATOR_BBBAB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_AAAAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("es-PA");
            }
        }

        /// <summary>
        /// Same null target as the override above. An Asn1Encodable is converted once with
        /// ToAsn1Object, and the result encodes itself into this stream.
        /// </summary>
        public override void __BB_OBFUSCATOR_AAB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_AAAAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("parameters");
            }
        }

        /// <summary>
        /// Shares its null call with the first override in the class, one of five overrides using
        /// that target.
        /// </summary>
        public override void __BB_OBFUSCATOR_BABAB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_ABBAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("Icelandic");
            }
        }

        /// <summary>
        /// Another member of the six-override group that routes null to the same parameterless
        /// call.
        /// </summary>
        public override void __BB_OBFUSCATOR_BBABB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("publicExponent");
            }
        }

        /// <summary>
        /// Null goes to the same inherited call as the first override. Encoded bytes go to the
        /// stream passed to the constructor.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABBB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_ABBAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("es-BO");
            }
        }

        /// <summary>
        /// Only hands the stream to DerOutputStream. This class declares no fields, so all writer
        /// state lives in the base class.
        /// </summary>
        public Asn1OutputStream(
            Stream os)
            : base(os)
        {
        }

        /// <summary>
        /// Null goes to a parameterless member shared by six overrides, tied for the largest group
        /// in the class.
        /// </summary>
        public override void __BB_OBFUSCATOR_BB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BABBAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("must be in the range [2, 8]");
            }
        }

        /// <summary>
        /// Shares the first override's null target. No validation happens beyond the two type
        /// tests, so any Asn1Encodable is accepted.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABAB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_ABBAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("Zarobek za 3h");
            }
        }

        /// <summary>
        /// Part of the five-override group for its null target. Non-null values are dispatched
        /// exactly as in WriteObject.
        /// </summary>
        public override void __BB_OBFUSCATOR_BBBB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_AAAAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("Budowanie/rozbudowa magazynu - skróć");
            }
        }

        /// <summary>
        /// Null takes the same path as the second override in the class.
        /// </summary>
        public override void __BB_OBFUSCATOR_AABBB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("str");
            }
        }

        /// <summary>
        /// In the six-override group that shares one null target. Its type dispatch matches the
        /// rest.
        /// </summary>
        public override void __BB_OBFUSCATOR_BABBB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BABBAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("Pomiń");
            }
        }

        /// <summary>
        /// Same null call as the override above. An Asn1Object is encoded directly and never passed
        /// to ToAsn1Object.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BABBAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("Armenian");
            }
        }

        /// <summary>
        /// Null goes to the parameterless member used by the five-override group.
        /// </summary>
        public override void __BB_OBFUSCATOR_AB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_AAAAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("null");
            }
        }

        /// <summary>
        /// Null is routed to the parameterless call shared with the override at the BB declaration.
        /// </summary>
        public override void __BB_OBFUSCATOR_BBAAB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BABBAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("EC public key required for verification");
            }
        }

        /// <summary>
        /// The last of the five overrides that route null to the first override's target.
        /// </summary>
        public override void __BB_OBFUSCATOR_AAAAB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_ABBAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("Szybsza sprzedaż o: /1/");
            }
        }

        /// <summary>
        /// Shares its null target with two other overrides.
        /// </summary>
        public override void __BB_OBFUSCATOR_BABB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_ABAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("redeemCode");
            }
        }

        /// <summary>
        /// Its own name matches the parameterless call that five other overrides use. Its null case
        /// goes elsewhere, to a member it shares with two later overrides.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABBAB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BABAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("Gonzalez");
            }
        }

        /// <summary>
        /// Calls WriteNull directly on null, like WriteObject, so it does not depend on any
        /// parameterless inherited call.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABAAB(object A)
        {
            if (A == null) {
                WriteNull();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("underground");
            }
        }

        /// <summary>
        /// Same null target as the override above that has the matching name pattern, one of three
        /// overrides using it.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAAAAB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BABAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("invalid stored block lengths");
            }
        }

        /// <summary>
        /// Another of the six overrides sharing one null call. Non-null, non-ASN.1 input ends in
        /// IOException.
        /// </summary>
        public override void __BB_OBFUSCATOR_BBB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BABBAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("n");
            }
        }

        /// <summary>
        /// The last of the six-override group.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABBBB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BABBAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("UpgradeCallback");
            }
        }

        /// <summary>
        /// Null goes straight to WriteNull.
        /// </summary>
        public override void __BB_OBFUSCATOR_AABB(object A)
        {
            if (A == null) {
                WriteNull();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("ECMQV");
            }
        }

        /// <summary>
        /// The third override using the null target shared with the one whose name matches the
        /// five-override call.
        /// </summary>
        public override void __BB_OBFUSCATOR_AAABB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BABAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("K");
            }
        }

        /// <summary>
        /// The last of the six overrides sharing the second override's null target.
        /// </summary>
        public override void __BB_OBFUSCATOR_AABAB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_BAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("040356DCD8F2F95031AD652D23951BB366A80648F06D867940A5366D9E265DE9EB240F");
            }
        }

        /// <summary>
        /// Part of the five-override group. Dispatch and failure behave as in the other overrides.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAABB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_AAAAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("Malformed URI in IsSecureProtocol");
            }
        }

        /// <summary>
        /// One of three overrides that send null to the same parameterless call as the override at
        /// the BAAAB declaration.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAAB(object A)
        {
            if (A == null) {
                __BB_OBFUSCATOR_ABAAAB();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                throw new IOException("Zwiększ zarobek o: /1/");
            }
        }

        /// <summary>
        /// The fifth and final override that calls WriteNull directly on null.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABB(object A)
        {
            if (A == null) {
                WriteNull();
            } else if (A is Asn1Object) {
                ((Asn1Object)A).Encode(this);
            } else if (A is Asn1Encodable) {
                ((Asn1Encodable)A).ToAsn1Object().Encode(this);
            } else {
                // As in every override here, the exception is raised only for a non-null value
                // outside both ASN.1 types.
                throw new IOException(".SendToSpecificRecipient: Defaulting to no-op.");
            }
        }
    }
}
