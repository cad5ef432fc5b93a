-- PellaRex.Net's tables: the ones its jobs read and write, with the columns the code names
-- (models in src/Modelos and their Map classes, LerNome/RecuperaQuantidadeRegistroTabela calls,
-- raw SQL in the controllers, forms and InternalParametros). estrutura_newscripts and log_orm
-- are made by the code itself. Load it into the database named by nomebanco in VelriVel.ini:
--   mysql -uroot velrivel_teste < 002_PellaRexNet/sql/schema.sql

CREATE TABLE IF NOT EXISTS empresa (
  emp_codigo INT NOT NULL PRIMARY KEY,
  emp_fantasia VARCHAR(100) NULL,
  emp_razao VARCHAR(100) NULL,
  emp_cgc VARCHAR(20) NULL
);

-- controle = 0 is the default row of a key; empresa the company's own; versao is summed.
CREATE TABLE IF NOT EXISTS parametro (
  pr_chave VARCHAR(100) NOT NULL,
  pr_valor TEXT NULL,
  empresa INT NOT NULL DEFAULT 0,
  controle INT NOT NULL DEFAULT 0,
  versao BIGINT NOT NULL DEFAULT 0,
  PRIMARY KEY (pr_chave, empresa, controle)
);

CREATE TABLE IF NOT EXISTS usuario (
  us_cod INT NOT NULL PRIMARY KEY,
  us_nome VARCHAR(100) NULL,
  us_sigla VARCHAR(10) NULL,
  us_senha VARCHAR(100) NULL,
  email VARCHAR(150) NULL,
  uselinearprint INT NOT NULL DEFAULT 0,
  zoomrelatorio INT NOT NULL DEFAULT 0
);

-- us_tipoacesso: one permission character per transaction code (position codigo - 1).
CREATE TABLE IF NOT EXISTS usuarioacesso (
  us_cod INT NOT NULL,
  us_empresa INT NOT NULL,
  us_tipoacesso TEXT NULL,
  PRIMARY KEY (us_cod, us_empresa)
);

CREATE TABLE IF NOT EXISTS usuarioacesso_os (
  us_cod INT NOT NULL,
  us_empresa INT NOT NULL,
  us_tipoacesso TEXT NULL,
  PRIMARY KEY (us_cod, us_empresa)
);

CREATE TABLE IF NOT EXISTS usuarioespecial (
  us_cod INT NOT NULL,
  us_empresa INT NOT NULL,
  permissao INT NOT NULL DEFAULT 0,
  PRIMARY KEY (us_cod, us_empresa)
);

CREATE TABLE IF NOT EXISTS usuariomulti (
  us_cod INT NOT NULL,
  acesso INT NOT NULL,
  permissao INT NOT NULL DEFAULT 0,
  PRIMARY KEY (us_cod, acesso)
);

CREATE TABLE IF NOT EXISTS config_sistema (
  id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  chave VARCHAR(100) NOT NULL,
  filial INT NOT NULL DEFAULT -1,
  valor TEXT NULL,
  usuario INT NOT NULL DEFAULT -1,
  datahoralog DATETIME NULL
);

CREATE TABLE IF NOT EXISTS impressora_de_relatorio (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  hostnamemaquina VARCHAR(100) NULL,
  nomeimpressora VARCHAR(150) NULL,
  ativo TINYINT(1) NOT NULL DEFAULT 1,
  descricao VARCHAR(150) NULL,
  datahoralog DATETIME NULL,
  ultimostatus VARCHAR(150) NULL,
  usuarios TEXT NULL
);

-- statusimpressao holds Enums.enumStatusImpressaoRelatorio; arquivo the report file's bytes.
CREATE TABLE IF NOT EXISTS filarelatorios (
  id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  nomemaquina VARCHAR(100) NULL,
  impressora VARCHAR(150) NULL,
  userlog INT NOT NULL DEFAULT 0,
  datahoralog DATETIME NULL,
  statusimpressao INT NOT NULL DEFAULT 0,
  fonteimpressao VARCHAR(100) NULL,
  id_impressora INT NOT NULL DEFAULT 0,
  nomearquivo VARCHAR(255) NULL,
  arquivo LONGBLOB NULL
);

CREATE TABLE IF NOT EXISTS importarel (
  rpt_nomerel VARCHAR(150) NOT NULL PRIMARY KEY
);

-- As Auditoria.AuditoriaMap.Salvar creates it when missing.
CREATE TABLE IF NOT EXISTS auditoria (
  codigo INT(20) NOT NULL AUTO_INCREMENT,
  data DATE NULL DEFAULT NULL,
  hora TIME NULL DEFAULT NULL,
  usuario VARCHAR(50) NULL DEFAULT NULL,
  modulo VARCHAR(70) NULL DEFAULT NULL,
  operacao VARCHAR(50) NULL DEFAULT NULL,
  historico LONGTEXT NULL DEFAULT NULL,
  csql LONGTEXT NULL DEFAULT NULL,
  restaurado INT(1) NULL DEFAULT NULL,
  empresa SMALLINT(3) NOT NULL DEFAULT '0',
  nome_computador VARCHAR(50) NULL DEFAULT '',
  PRIMARY KEY (codigo),
  INDEX index_apagar_auditoria_antiga (data)
);

-- Holidays: a date, or every year on that day and month when cal_evento_permanente = 1.
CREATE TABLE IF NOT EXISTS calendario (
  cal_data DATE NOT NULL PRIMARY KEY,
  cal_evento_permanente TINYINT(1) NOT NULL DEFAULT 0
);
