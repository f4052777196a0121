/*
 * Maps a login's post office type to one of three pairs of XML generator and repository factories.
 * Each call builds a fresh factory, and nothing is cached or shared, so the two methods can be
 * called independently and in any order.
 */
using System;
using Galvelin.Connect.Aladdin.Services.Xml.Generators;
using Galvelin.Connect.Aladdin.Services.Xml.Repositories;
using Galvelin.Connect;
using Galvelin.Connect.Entities;
using Galvelin.Connect.Services.Obtatia;
using Galvelin.Connect.Services.Obtatia.Repositories;
using Galvelin.Connect.Services.Obtatia.Repositories.Xml.Generators;
using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connect.Services.Repositories.Xml.Generators;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Services.Interfaces;

namespace Galvelin.Connectivity.Core.Services
{
    /// <summary>
    /// Chooses XML generator and repository factories by exchange region. The region checks run in
    /// the same order in both methods, and an unmatched type throws ArgumentException.
    /// </summary>
    public class XmlEnvironmentFactory : IXmlEnvironmentFactory
    {
        /// <summary>
        /// Adding a region needs a branch here and a matching one in CreateXmlRepositoryFactory, or
        /// that region's logins get one factory but throw on the other.
        /// </summary>
        public IXmlGeneratorFactory CreateXmlGeneratorFactory(PostOfficeLogin login)
        {
            // A null login throws NullReferenceException here, before any region check runs. The
            // Haad check comes first, so a type matching several checks gets the Haad factory.
            if (login.PostOfficeType.IsHaadEnvironment())
            {
                return new XmlGeneratorFactory();
            }
            else if (login.PostOfficeType.IsObtatiaEnvironment())
            {
                return new ObtatiaXmlGeneratorFactory();
            }
            else if (login.PostOfficeType.IsKsaEnvironment())
            {
                return new KsaXmlGeneratorFactory();
            }

            // Reached only when none of the three checks match; the message shows the type's
            // environment string.
            throw new ArgumentException($"The PostOfficeType '{login.PostOfficeType.ToPostOfficeEnvironmentTypeAsString()}' is not supported.");
        }

        public IXmlRepositoryFactory CreateXmlRepositoryFactory(PostOfficeLogin login)
        {
            if (login.PostOfficeType.IsHaadEnvironment())
            {
                return new XmlRepositoryFactory();
            }
            else if (login.PostOfficeType.IsObtatiaEnvironment())
            {
                return new ObtatiaXmlRepositoryFactory();
            }
            else if (login.PostOfficeType.IsKsaEnvironment())
            {
                return new KsaXmlRepositoryFactory();
            }

            // The message text matches the generator method's.
            throw new ArgumentException($"The PostOfficeType '{login.PostOfficeType.ToPostOfficeEnvironmentTypeAsString()}' is not supported.");
        }
    }
}
