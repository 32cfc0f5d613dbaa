/*
 * Class attribute holding a ProviderServiceLifetime value. LifeTime is Plugin unless a usage sets
 * it as a named argument, for example [ProviderServiceLifetime(LifeTime = ...)].
 */
using System;

namespace ZenraNix.DataAPI.DataProvider
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ProviderServiceLifetimeAttribute : Attribute
    {
        private ProviderServiceLifetime _lifeTime;
 
        public ProviderServiceLifetimeAttribute() 
        {
            this.LifeTime = ProviderServiceLifetime.Plugin;
        }

        public ProviderServiceLifetime LifeTime
        {
            get
            {
                return this._lifeTime;
            }
            set
            {
                this._lifeTime = value;
            }
        }
    }
}
