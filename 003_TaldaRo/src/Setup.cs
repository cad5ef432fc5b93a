/*
 * Keeps one process-wide SimpleInjector container in static state and routes every registration
 * through it. InstanciaContainer must run first: it creates or adopts the container and the list
 * of names that Add checks to skip repeated pairs. Verify and RecuperaServico use that same
 * container, and Clear disposes it so setup can start again.
 */
using SimpleInjector;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaldaRo
{
    public class Setup
    {

        /// <summary>
        /// Null means not set up; Add and Verify throw until InstanciaContainer runs.
        /// </summary>
        private static Container _container { get; set; }

        /// <summary>
        /// Created together with the container and dropped by Clear.
        /// </summary>
        private static List<MInstancia> _listaInstancias;

        public static bool ContainerInstanciado { get { return _container != null; } }

        /// <summary>
        /// If a container already exists, any argument is ignored and the existing one is returned,
        /// so calling this twice with different containers keeps the first.
        /// </summary>
        public static Container InstanciaContainer(Container container = null)
        {
            if (_container == null)
            {
                if (container == null)
                {
                    _container = new Container();
                }
                else
                {
                    _container = container;
                }

                if (_listaInstancias == null)
                {
                    _listaInstancias = new List<MInstancia>();
                }
            }

            // Runs on every call, so a container supplied by the caller also gets overriding
            // enabled.
            _container.Options.AllowOverridingRegistrations = true;
            return _container;
        }

        public static TServico RecuperaServico<TServico>() where TServico : class
        {
            return _container.GetInstance<TServico>();
        }

        public static void Add<TInterface, TController>(Lifestyle lifeStyle = null)
        {
            try
            {
                if (lifeStyle == null)
                {
                    lifeStyle = Lifestyle.Transient;
                }

                if (_container == null)
                {
                    throw new Exception("Não foi instanciado o serviço de containers, utilize o método: InstanciaContainer(container)");
                }

                // Pairs are matched on simple type Name, ignoring case. A repeated pair returns
                // without registering, and so do same-named types from other namespaces.
                if (ExisteInstancia(typeof(TController).Name, typeof(TInterface).Name))
                {
                    return;
                }

                _listaInstancias.Add(new MInstancia()
                {
                    NomeController = typeof(TController).Name, 
                    NomeInterface = typeof(TInterface).Name
                });

                // Without a lifestyle argument this uses Transient, which builds a new instance on
                // each resolution.
                _container.Register(typeof(TInterface), typeof(TController), lifeStyle);
      
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same as the generic Add called with an explicit Transient lifestyle.
        /// </summary>
        public static void Add<TInterface, TController>()
        {
            try
            {
                Add<TInterface, TController>(Lifestyle.Transient);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Works on runtime Type objects, with the same Transient default and name-based duplicate
        /// check as the generic Add.
        /// </summary>
        public static void Add(Type TInterface, Type TController, Lifestyle lifeStyle = null)
        {
            if (lifeStyle == null)
            {
                lifeStyle = Lifestyle.Transient;
            }

            try
            {
                if (_container == null)
                {
                    throw new Exception("Não foi instanciado o serviço de containers, utilize o método: InstanciaContainer(container)");
                }

                if (ExisteInstancia(TController.Name, TInterface.Name))
                {
                    return;
                }

                _listaInstancias.Add(new MInstancia()
                {
                    NomeController = TController.Name,
                    NomeInterface = TInterface.Name
                });

                _container.Register(TInterface, TController, lifeStyle);

            }
            catch
            {
                throw;
            }
        }

        private static bool ExisteInstancia(string nomeController, string nomeInterface)
        {
            // True when any recorded entry matches both names ignoring case. For example,
            // IRepo/Repo matches irepo/repo.
            return _listaInstancias.Where(p => string.Equals(p.NomeController, nomeController, StringComparison.OrdinalIgnoreCase)
            && string.Equals(p.NomeInterface, nomeInterface, StringComparison.OrdinalIgnoreCase)).Count() > 0;
        }

        public static void Verify()
        {
            try
            {
                if (_container == null)
                {
                    throw new Exception("Não foi instanciado o serviço de containers, utilize o método: InstanciaContainer(container)");
                }

                // SimpleInjector builds each registration to check that its dependencies resolve,
                // and throws if one cannot.
                _container.Verify();
            }
            catch
            {
                throw;
            }
        }

        public static void Clear()
        {
            if (_container == null)
            {
                return;
            }

            // Nulling both fields afterwards makes ContainerInstanciado false, so the next
            // InstanciaContainer builds a fresh container and an empty list.
            _container.Dispose();
            _container = null;
            _listaInstancias = null;
        }

    }
}
