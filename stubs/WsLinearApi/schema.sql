-- Schema of the stand-in for the WsLinearApi service, for this project (ElriLia.Net) only.
-- Run as root by setup.sh (it swaps the database name for the one in the WSLINEARAPI_DB setting).
-- Filters that ElriLia.Net sends as raw SQL use these column names (fila_etiqueta as alias a).

CREATE DATABASE IF NOT EXISTS wslinearapi CHARACTER SET utf8mb4;
USE wslinearapi;

-- api/utilconcentrador/Empresas/
CREATE TABLE IF NOT EXISTS empresa (
  emp_codigo INT NOT NULL PRIMARY KEY,
  emp_razao VARCHAR(120) NOT NULL DEFAULT '',
  emp_cgc VARCHAR(20) NOT NULL DEFAULT ''
);

-- api/utilconcentrador/RecuperaParametro/{chave}/{empresa}
CREATE TABLE IF NOT EXISTS parametro (
  pr_chave VARCHAR(60) NOT NULL,
  empresa INT NOT NULL,
  pr_valor VARCHAR(1000) NULL,
  PRIMARY KEY (pr_chave, empresa)
);

-- Label printers (api/etiqueta/ListaEtiquetas); a queued label's impressora is an id here.
-- porta is where the label text is written (a path: a file or FIFO standing in for the device).
CREATE TABLE IF NOT EXISTS etiquetas (
  id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  descricao VARCHAR(120) NOT NULL DEFAULT '',
  porta VARCHAR(500) NOT NULL DEFAULT ''
);

-- Products, for the queue's Es1_Desc.
CREATE TABLE IF NOT EXISTS es1 (
  es1_cod BIGINT NOT NULL PRIMARY KEY,
  es1_desc VARCHAR(200) NOT NULL DEFAULT ''
);

-- Label queue (api/etiqueta/Fila, DeleteRegistros, AtualizaFila).
CREATE TABLE IF NOT EXISTS fila_etiqueta (
  id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  es1_cod BIGINT NOT NULL DEFAULT 0,
  filial INT NOT NULL,
  texto TEXT NOT NULL,
  datahoralog DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  impresso TINYINT(1) NOT NULL DEFAULT 0,
  impressora INT NOT NULL DEFAULT 0,
  etiqueta INT NOT NULL DEFAULT 0
);

-- File integrations (api/integracaoarquivo/getList, save, getId, delete, validaExclusao).
CREATE TABLE IF NOT EXISTS integracao_arquivos (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  descricao VARCHAR(120) NOT NULL DEFAULT '',
  extensao VARCHAR(120) NOT NULL DEFAULT '',
  ativo TINYINT(1) NOT NULL DEFAULT 1
);

-- Which filial transmits (tipodiretorio 1) or receives (tipodiretorio 0) each integration's files; a transmitted
-- file is queued for every receiving filial. The program keeps its folders locally: these rows are the service's own.
CREATE TABLE IF NOT EXISTS integracao_arquivos_diretorio (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  id_integracao_arquivos INT NOT NULL,
  diretorio VARCHAR(500) NOT NULL DEFAULT '',
  tipodiretorio INT NOT NULL,
  filial INT NOT NULL
);

-- Integrated files, both directions (tipodiretorio 0 reception, 1 transmission); erro 'ok' means no error,
-- status 1 finished, 0 in process.
CREATE TABLE IF NOT EXISTS integracao_arquivos_item (
  id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  filial INT NOT NULL,
  nomearquivo VARCHAR(260) NOT NULL DEFAULT '',
  id_integracao_arquivos INT NOT NULL,
  arquivo LONGBLOB NULL,
  tipodiretorio INT NOT NULL,
  hasharquivo VARCHAR(128) NULL,
  datahoralog DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  erro VARCHAR(2000) NOT NULL DEFAULT '',
  status TINYINT(1) NOT NULL DEFAULT 0
);

-- PDV folders for the centralised loads (api/cargacentralizada/ListaDiretoriosCarga); codigo is the PDV (caixa).
CREATE TABLE IF NOT EXISTS carga_diretorio (
  id_monitor_parametro INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  emp_codigo INT NOT NULL,
  codigo INT NOT NULL,
  caminho_rx VARCHAR(500) NOT NULL DEFAULT '',
  caminho_tx VARCHAR(500) NOT NULL DEFAULT ''
);

-- PDV loads (ListaCargasPendentes); status 1 PENDENTE, 2 EXECUTADA, 3 CANCELADA, 4 ERRO, 5 FINALIZADA.
CREATE TABLE IF NOT EXISTS carga_pdv (
  controle BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  emp_codigo INT NOT NULL,
  status INT NOT NULL DEFAULT 1,
  caixas_envio VARCHAR(500) NOT NULL DEFAULT '',
  arquivo_hash VARCHAR(128) NULL,
  arquivo_nome VARCHAR(260) NOT NULL DEFAULT '',
  data_hora_carga DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  tipo_carga INT NOT NULL DEFAULT 0,
  arquivo LONGBLOB NULL
);

-- Every outcome reported by RegistrarExecucao, RegistrarFalha and AtualizaProcessamento.
CREATE TABLE IF NOT EXISTS carga_pdv_log (
  id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  controle BIGINT NOT NULL,
  evento VARCHAR(40) NOT NULL,
  caixa INT NULL,
  status INT NOT NULL,
  mensagem TEXT NULL,
  datahora DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Released versions per solution (ElriLia.Net is 34), for api/atualizacao/VerificaAtualizacao.
CREATE TABLE IF NOT EXISTS atualizacao_versao (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  id_solucao INT NOT NULL,
  versao VARCHAR(40) NOT NULL,
  data_liberacao DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
