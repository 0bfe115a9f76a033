namespace BestHTTP.Forms
{
    using System.Linq;

    /// <summary>
    /// Sealed, so no subclass can replace these overrides; apart from cachedData, the state they
    /// read and set lives in HTTPFormBase.
    /// </summary>
    public sealed class RawJsonForm : HTTPFormBase
    {
        /// <summary>
        /// Null until the first build. Afterwards it holds the bytes of whichever builder ran last,
        /// and every builder below reads and overwrites this one field.
        /// </summary>
        private byte[] cachedData;

        public override byte[] __BB_OBFUSCATOR_BBBBAB()
        {
            // Both tests are needed: on the first call cachedData is null, so a body is built even
            // when IsChanged is already false.
            if (cachedData != null && !IsChanged)
                return this.cachedData;

            // ToDictionary throws ArgumentException when two fields give the same key, for example
            // two fields both keyed "a", and ArgumentNullException on a null key; either exception
            // leaves cachedData and the flag as they were.
            var d = this.__BB_OBFUSCATOR_ABBAAAB().ToDictionary((HTTPFieldData field) =>
                                                {
                                                    return field.__BB_OBFUSCATOR_AABBAB();
                                                }, 
                                             (HTTPFieldData field) =>
                                                {
                                                    return field.Text;
                                                });
            // Encoding happens before the flag call, so an exception here leaves the change state
            // untouched and the next call tries the build again.
            var str = BestHTTP.JSON.Json.Encode(d);

            this.__BB_OBFUSCATOR_AAAAAB(false);
            // The assignment caches and returns the same array in one step; callers get that array
            // itself, so writing into it changes what later cache hits return.
            return this.cachedData = System.Text.Encoding.UTF8.GetBytes(str);
        }

        /// <summary>
        /// Keys are each field's Name and values its Text, read from Fields; the cache check and
        /// flag reset both use IsChanged directly.
        /// </summary>
        public override byte[] GetData()
        {
            if (this.cachedData != null && !base.IsChanged)
                return this.cachedData;

            // Fields "a" = "1" and "b" = "2" give a dictionary mapping a to 1 and b to 2; two
            // fields both named "a" throw here before anything is cached.
            var d = this.Fields.ToDictionary((HTTPFieldData field) =>
            {
                return field.Name;
            },
            (HTTPFieldData field) =>
            {
                return field.Text;
            });
            var str = BestHTTP.JSON.Json.Encode(d);

            // Clearing IsChanged once the bytes are ready lets the next call with no field edits
            // return cachedData at the check above without encoding again.
            IsChanged = false;
            // UTF-8 uses one byte per ASCII character and more for others; "é" takes two bytes, so
            // the array can be longer than the string.
            return this.cachedData = System.Text.Encoding.UTF8.GetBytes(str);
		}

        public override byte[] __BB_OBFUSCATOR_BABABB()
        {
            // Checks base.IsChanged, which reaches the same member as IsChanged, since this class
            // declares none of its own.
            if(cachedData != null && !base.IsChanged)
                return cachedData;
            var d = this.__BB_OBFUSCATOR_AABBB().ToDictionary((HTTPFieldData field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_AAABB();
                                                                    },
                                                              (HTTPFieldData field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BBBABB();
                                                                    });
            var v2 = BestHTTP.JSON.Json.Encode(d);
            this.__BB_OBFUSCATOR_ABAAB(true);
            return this.cachedData = System.Text.Encoding.UTF8.GetBytes(v2);
        }

        public override byte[] __BB_OBFUSCATOR_BAAAAB()
        {
            if (cachedData != null && !this.__BB_OBFUSCATOR_BBABAAB())
                return cachedData;
            var d = this.__BB_OBFUSCATOR_BBAABAB().ToDictionary((HTTPFieldData field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_AAABB();
                                                                    },
                                                                (HTTPFieldData field) =>
                                                                    {
                                                                        return field.Text;
                                                                    });
            var v2 = BestHTTP.JSON.Json.Encode(d);
            this.__BB_OBFUSCATOR_BBAAABB(false);
            return this.cachedData = System.Text.Encoding.UTF8.GetBytes(v2);
		}

        public override byte[] __BB_OBFUSCATOR_AAAAAAB()
        {
            if (cachedData != null && !this.__BB_OBFUSCATOR_BAAAAAB())
                return cachedData;
            var d = this.__BB_OBFUSCATOR_BBBAABB().ToDictionary((HTTPFieldData field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_AAABB();
                                                                    },
                                                                (HTTPFieldData field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_ABBABB();
                                                                    });
            var v2 = BestHTTP.JSON.Json.__BB_OBFUSCATOR_AABAB(d);
            this.__BB_OBFUSCATOR_AAAAAB(true);
            return this.cachedData = System.Text.Encoding.UTF8.GetBytes(v2);
        }

        public override byte[] __BB_OBFUSCATOR_BAABB()
        {
			// Comparing IsChanged with false is the same test as !IsChanged.
			if (cachedData != null && this.IsChanged == false)
                return this.cachedData;

            var d = this.Fields.ToDictionary((HTTPFieldData field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BABBAB();
                                                                    },
                                             (HTTPFieldData field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BBBABB();
                                                                    });
            // Same encoder and flag call as the builder above, so these two differ only in their
            // collection and accessors.
            var v2 = BestHTTP.JSON.Json.__BB_OBFUSCATOR_AABAB(d);
            this.__BB_OBFUSCATOR_AAAAAB(true);
            return this.cachedData = System.Text.Encoding.UTF8.GetBytes(v2);
        }

        public override byte[] __BB_OBFUSCATOR_ABABBB()
		{
            if (cachedData != null && !this.__BB_OBFUSCATOR_BBABAAB())
                return cachedData;
            var dict = this.__BB_OBFUSCATOR_AABBB().ToDictionary((HTTPFieldData field) =>
                                                                        {
                                                                            return field.__BB_OBFUSCATOR_BBBBB();
                                                                        }, 
                                                                  (HTTPFieldData field) =>
                                                                        {
                                                                            return field.__BB_OBFUSCATOR_BBBABB();
                                                                        });
            var json = BestHTTP.JSON.Json.Encode(dict);
            this.__BB_OBFUSCATOR_BAABBB(false);
            return cachedData = System.Text.Encoding.UTF8.GetBytes(json);
		}
        /// <summary>
        /// Lambdas here take untyped parameters; the compiler infers HTTPFieldData from the
        /// collection, so behavior matches the typed forms above.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_AAABAAB()
        {
            if (cachedData != null && !IsChanged)
                return cachedData;
            var d = this.__BB_OBFUSCATOR_BBAABAB().ToDictionary((field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BBBBB();
                                                                    },
                                                                (field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BABABAB();
                                                                    });
            var v2 = BestHTTP.JSON.Json.Encode(d);
            this.__BB_OBFUSCATOR_ABAAB(false);
            return this.cachedData = System.Text.Encoding.UTF8.GetBytes(v2);
        }

        public override byte[] __BB_OBFUSCATOR_ABBAAB()
        {
            if (cachedData != null && !IsChanged)
                return cachedData;
            var d = this.__BB_OBFUSCATOR_BBBAABB().ToDictionary((field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BBBBB();
                                                                    },
                                                                (field) =>
                                                                    {
                                                                        return field.Text;
                                                                    });
            var v2 = BestHTTP.JSON.Json.Encode(d);
            this.__BB_OBFUSCATOR_BAABBB(false);
            return this.cachedData = System.Text.Encoding.UTF8.GetBytes(v2);
        }

        public byte[] __BB_OBFUSCATOR_BAAAB()
        {
            if (cachedData != null && !this.__BB_OBFUSCATOR_BAAAAAB())
                return cachedData;
            var d = this.__BB_OBFUSCATOR_BBBAABB().ToDictionary((field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BBAABB();
                                                                    },
                                                                (field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BABABAB();
                                                                    });
            var v2 = BestHTTP.JSON.Json.__BB_OBFUSCATOR_AABAB(d);
            this.__BB_OBFUSCATOR_AAAAAB(true);
            return this.cachedData = System.Text.Encoding.UTF8.GetBytes(v2);
        }

        public byte[] __BB_OBFUSCATOR_BAB()
        {
            if (cachedData != null && this.IsChanged == false)
                return this.cachedData;
            var d = this.__BB_OBFUSCATOR_AAAABAB().ToDictionary((field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BBBBB();
                                                                    },
                                                                (field) =>
                                                                    {
                                                                        return field.Text;
                                                                    });
            var v2 = BestHTTP.JSON.Json.Encode(d);
            this.__BB_OBFUSCATOR_ABAAB(false);
            return this.cachedData = System.Text.Encoding.UTF8.GetBytes(v2);
        }

        public override byte[] __BB_OBFUSCATOR_AABAB()
        {
            if (cachedData != null && !this.__BB_OBFUSCATOR_ABBBBB())
                return cachedData;
            var d = this.__BB_OBFUSCATOR_BBBAABB().ToDictionary((field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BBAABB();
                                                                    },
                                                              (field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BABABAB();
                                                                    });
            var v2 = BestHTTP.JSON.Json.Encode(d);
            this.__BB_OBFUSCATOR_ABAAB(false);
            return cachedData = System.Text.Encoding.UTF8.GetBytes(v2);
        }

        public byte[] __BB_OBFUSCATOR_BAAB()
        {
            if (cachedData != null && !base.IsChanged)
                return cachedData;
            var d = this.__BB_OBFUSCATOR_AABBB().ToDictionary((field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BABBAB();
                                                                    },
                                                              (field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BBBABB();
                                                                    });
            var v2 = BestHTTP.JSON.Json.__BB_OBFUSCATOR_AABAB(d);
            this.__BB_OBFUSCATOR_ABAAB(true);
            return cachedData = System.Text.Encoding.UTF8.GetBytes(v2);
        }

        public override byte[] __BB_OBFUSCATOR_BABBAB()
        {
            if (cachedData != null && !this.__BB_OBFUSCATOR_BAAAAAB())
                return cachedData;
            var d = this.__BB_OBFUSCATOR_AAAABAB().ToDictionary((field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BABBAB();
                                                                    },
                                                              (field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BBBABB();
                                                                    });
            var v2 = BestHTTP.JSON.Json.__BB_OBFUSCATOR_AABAB(d);
            this.__BB_OBFUSCATOR_BBAAABB(true);
            return cachedData = System.Text.Encoding.UTF8.GetBytes(v2);
        }

        public override byte[] __BB_OBFUSCATOR_AABBAB()
        {
            if (cachedData != null && !base.IsChanged)
                return cachedData;
            var d = this.__BB_OBFUSCATOR_ABBAAAB().ToDictionary((field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_ABAABAB();
                                                                    },
                                                              (field) =>
                                                                    {
                                                                        return field.__BB_OBFUSCATOR_BABABAB();
                                                                    });
            var v2 = BestHTTP.JSON.Json.Encode(d);
            // On any cache hit, the array built by another builder is returned as is, even though
            // its keys and values may have come from different accessors.
            this.__BB_OBFUSCATOR_ABAAB(false);
            return cachedData = System.Text.Encoding.UTF8.GetBytes(v2);
        }

        /// <summary>
        /// The application/json content type matches the UTF-8 JSON bytes the builders return; it
        /// only sets the header and produces no body.
        /// </summary>
        public override void PrepareRequest(HTTPRequest request)
        {
            request.SetHeader("Content-Type", "application/json");
        }

        /// <summary>
        /// Sets one literal pair through SetHeader; the strings are passed exactly as written.
        /// </summary>
        public override void __BB_OBFUSCATOR_ABAAAB(HTTPRequest request)
        {
            request.SetHeader("Building manager Now", "HTTPConnection");
        }

        public override void __BB_OBFUSCATOR_ABBAAAB(HTTPRequest request)
        {
            request.__BB_OBFUSCATOR_BAABABAB("PerMessageCompression", "{}");
        }

        public override void __BB_OBFUSCATOR_AABAAAB(HTTPRequest request)
        {
            // The first argument is a fixed literal passed through unchanged to SetHeader.
            request.SetHeader("155555555555555555555555610C0B196812BFB6288A3EA3", "sound_enabled");
        }

        public override void __BB_OBFUSCATOR_BBAAAB(HTTPRequest request)
        {
            request.__BB_OBFUSCATOR_BAABABAB("Unknown task type: ", "You have to use STREAMING to download files bigger than 2GB!");
        }

        public void __BB_OBFUSCATOR_AAAB(HTTPRequest request)
        {
            // Not an override, so only code holding a RawJsonForm can call it.
            request.__BB_OBFUSCATOR_BAABABAB("Mask/Content", "content-length");
        }

        public override void __BB_OBFUSCATOR_ABAABB(HTTPRequest request)
        {
            // Passes its literal pair to SetHeader as is; the first string contains non-ASCII
            // letters.
            request.SetHeader("Więcej fanów z zadań permanentnie", "fansAmountChanged");
        }

        public override void __BB_OBFUSCATOR_ABABB(HTTPRequest request)
        {
            // Same pattern with a different literal pair.
            request.SetHeader("SERVICE_MISSING", "Text");
        }

        public override void __BB_OBFUSCATOR_BABAAB(HTTPRequest request)
        {
            request.__BB_OBFUSCATOR_BAABABAB("waypoint", "SHA1WITHRSAENCRYPTION");
        }

        public override void __BB_OBFUSCATOR_ABBAB(HTTPRequest request)
        {
            // The second argument is a single space.
            request.__BB_OBFUSCATOR_BAABABAB("Connection timed out!", " ");
        }

        public override void __BB_OBFUSCATOR_AAABB(HTTPRequest request)
        {
            // Two short literals, independent of any form state.
            request.__BB_OBFUSCATOR_BAABABAB("4", "yi");
        }

        public override void __BB_OBFUSCATOR_AABBB(HTTPRequest request)
        {
            // Passes a literal pair to SetHeader as written.
            request.SetHeader("HMAC-SHA1", "1.2.250.1.223.101.256.1");
        }

        public void __BB_OBFUSCATOR_AABB(HTTPRequest request)
        {
            // Not an override; it passes "false" as a string, not a bool.
            request.__BB_OBFUSCATOR_BAABABAB("false", "D2");
        }

        public override void __BB_OBFUSCATOR_BBAABB(HTTPRequest request)
        {
            // SetHeader receives another fixed pair.
            request.SetHeader("Zatrudnij", "Craig");
        }

        public override void __BB_OBFUSCATOR_BBABAB(HTTPRequest request)
        {
            // The value argument is the single character "x".
            request.__BB_OBFUSCATOR_BAABABAB("Already connected to ", "x");
        }

        public override void __BB_OBFUSCATOR_BBBAAB(HTTPRequest request)
        {
            request.__BB_OBFUSCATOR_BAABABAB("tak", "/1/");
        }

        public override void __BB_OBFUSCATOR_BBBAAAB(HTTPRequest request)
        {
            // The value passed to SetHeader is a single newline character.
            request.SetHeader("nl-NL", "\n");
        }

        public override void __BB_OBFUSCATOR_BBBBBB(HTTPRequest request)
        {
            // Passes a fixed literal pair to SetHeader.
            request.SetHeader("GMT+00:00", "unknown object in factory: ");
        }

        public override void __BB_OBFUSCATOR_BABBBB(HTTPRequest request)
        {
            // The last request method; like the others, it ignores fields and cachedData.
            request.__BB_OBFUSCATOR_BAABABAB("Zwiększ zarobek o: /1/", ".2");
        }
    }
}
